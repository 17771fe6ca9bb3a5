// Replaces spine-csharp's AnimationStateData: finds the animations of a skeleton data asset by
// name. A name the asset does not list is a blank animation of 1 second (missing art).
using System.Collections.Generic;

namespace Spine
{
	public class AnimationStateData
	{
		Dictionary<string, float> mDurations;

		internal AnimationStateData(Dictionary<string, float> durations)
		{
			mDurations = durations;
		}

		internal Animation FindAnimation(string name)
		{
			return new Animation(name, mDurations.ContainsKey(name) ? mDurations[name] : 1);
		}
	}
}
