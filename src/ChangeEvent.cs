/*
 * A serializable UnityEvent carrying one int, so listeners can be wired in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;
[System.Serializable]
//自定义一个事件
public class ChangeEvent : UnityEvent<int>
{

}
