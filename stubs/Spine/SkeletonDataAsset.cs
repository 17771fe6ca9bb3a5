// Replaces spine-unity's SkeletonDataAsset: the skeleton data of a Spine export. Without the art it
// lists only animation names with their lengths in seconds; other names play for 1 second.
using System.Collections.Generic;
using Spine;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
	public Dictionary<string, float> animations = new Dictionary<string, float>();

	public AnimationStateData GetAnimationStateData()
	{
		return new AnimationStateData(animations);
	}
}
