using UnityEngine;
using System;

/// <summary>
/// Sets the Animator bool named after each AnimationType: true for the one asked, false for the
/// rest. While locked (a reload) the animation stays as it is.
/// </summary>
public class AnimationController : MonoBehaviour {
	public bool locked;

	public void UpdateAnimation(AnimationType type){
		if(locked) return;
		Animator animator = GetComponent<Animator>();
		foreach(AnimationType item in Enum.GetValues(typeof(AnimationType))){
			animator.SetBool(item.ToString(), item == type);
		}
	}
}
