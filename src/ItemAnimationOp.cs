/*
 * Starts the "go" clip each time its object is enabled and reports each completed clip to its
 * EffectAnimationManager, which counts plays and hides the object.
 */
using UnityEngine;
using Spine;

public class ItemAnimationOp : MonoBehaviour {
	public EffectAnimationManager AnimationManager;
	public SkeletonAnimation SkeletonAnimation;
	// Use this for initialization
	void Start () {
		this.SkeletonAnimation = GetComponent<SkeletonAnimation>();
		this.SkeletonAnimation.state.Complete += AnimationEnd;
	}

	void OnEnable()
	{
		 this.SkeletonAnimation.animationName = "go";
	}

	void AnimationEnd(object sender, Spine.CompleteArgs e)
	{
		this.AnimationManager.EffectAnimationEnd();
	}
}
