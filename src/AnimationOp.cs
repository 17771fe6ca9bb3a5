/*
 * Plays the "animation" clip whenever its object is enabled and clears the track when it is
 * disabled. On completion it reports to AnimationManager.AnimationEnd, then deactivates its own
 * object.
 */
using UnityEngine;
using Spine;

public class AnimationOp : MonoBehaviour {
	public AnimationManager AnimationManager;
	public SkeletonAnimation SkeletonAnimation;
	// Use this for initialization
	void Start () {
		 this.SkeletonAnimation.state.Complete += AnimationEnd;
	}

	void AnimationEnd(object sender, Spine.CompleteArgs e)
	{
		this.AnimationManager.AnimationEnd();
		this.gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		 this.SkeletonAnimation.animationName = "animation";
	}

	void OnDisable()
	{	
		this.SkeletonAnimation.animationName = null;
	}
}
