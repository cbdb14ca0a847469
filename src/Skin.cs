/*
 * Drives a fish skin's animators: EatFish plays the mouth clip, while Run and Idle switch the tail
 * clip by state name.
 */
using UnityEngine;

public class Skin : MonoBehaviour
{
	public Animator mouthAni;
	public Animator tailAni;
	public E_SkinType skinType;
	public Transform eyeTrans;
	public Transform mouth;
	// Use this for initialization
	void Start()
	{

	}

	public void EatFish()
	{
		mouthAni.Play("EatFish");
	}

	public void Run()
	{
		tailAni.Play("TailRun");
	}

	public void Idle()
	{
		tailAni.Play("TailIdle");
	}
}
