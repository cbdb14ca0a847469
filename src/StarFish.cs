/*
 * A Fish subclass that adds no behavior; Start and FixedUpdate only call the base.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StarFish : Fish
{

	// Use this for initialization
	public override void Start()
	{
		base.Start();
	}
	public override void FixedUpdate()
	{
		base.FixedUpdate();

	}
}
