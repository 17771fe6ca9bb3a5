/*
 * Adds an AnimationState on track 0 to the skeleton component. Setting animationName starts that
 * clip, looping as set by loop, or clears the track for null or empty, and it skips a name equal
 * to the last one set. Reading it reports the clip now playing. Each update advances the state by
 * deltaTime times timeScale before posing the skeleton.
 */
using UnityEngine;
using Spine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class SkeletonAnimation : SkeletonComponent {
	public bool loop;
	public AnimationState state;

	public string _animationName;
	public string animationName {
		get {
			TrackEntry current = state.GetCurrent(0);
			return current == null ? null : current.Animation.Name;
		}
		set {
			if (_animationName == value) return;
			_animationName = value;
			if (value == null || value.Length == 0) state.ClearTrack(0);
			else state.SetAnimation(0, value, loop);
		}
	}

	public override void Initialize () {
		base.Initialize();
		state = new AnimationState(skeletonDataAsset.GetAnimationStateData());
		if (_animationName != null && _animationName.Length > 0)
			state.SetAnimation(0, _animationName, loop);
	}

	public override void UpdateSkeleton (float deltaTime) {
		state.Update(deltaTime * timeScale);
		state.Apply(skeleton);
		base.UpdateSkeleton(deltaTime);
	}
}
