// Replaces spine-csharp's AnimationState: animations playing on tracks. Update advances every
// track and raises Complete each time one passes its animation's end: every loop when looping,
// once otherwise (the entry then stays current until it is cleared or replaced). Handlers may set,
// clear or unsubscribe.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		AnimationStateData mData;
		List<TrackEntry> mTracks = new List<TrackEntry>();

		public event EventHandler<CompleteArgs> Complete;

		public AnimationState(AnimationStateData data)
		{
			mData = data;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < mTracks.Count ? mTracks[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			while (mTracks.Count <= trackIndex) mTracks.Add(null);
			mTracks[trackIndex] = new TrackEntry(mData.FindAnimation(animationName), loop);
			return mTracks[trackIndex];
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex < mTracks.Count) mTracks[trackIndex] = null;
		}

		public void Update(float delta)
		{
			int count = mTracks.Count;
			for (int i = 0; i < count; i++)
			{
				TrackEntry entry = mTracks[i];
				if (entry == null) continue;
				float duration = entry.Animation.mDuration;
				double last = entry.mTime;
				entry.mTime += delta;
				int ends = entry.mLoop
					? (int)(entry.mTime / duration) - (int)(last / duration)
					: (last < duration && entry.mTime >= duration ? 1 : 0);
				for (int n = 0; n < ends && mTracks[i] == entry; n++)
				{
					if (Complete != null) Complete(this, new CompleteArgs());
				}
			}
		}

		// Poses the skeleton; without the art there is nothing to pose.
		public void Apply(Skeleton skeleton)
		{
		}
	}
}
