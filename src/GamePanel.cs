/*
 * An empty BasePanel subclass that adds nothing to the base panel's enter and exit behaviour.
 */
using DG.Tweening;
using UnityEngine;

public class GamePanel:BasePanel
{
    
}
