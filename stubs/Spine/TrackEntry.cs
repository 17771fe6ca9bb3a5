// Replaces spine-csharp's TrackEntry: the animation playing on one track of an AnimationState.
namespace Spine
{
	public class TrackEntry
	{
		internal bool mLoop;
		internal double mTime;

		internal TrackEntry(Animation animation, bool loop)
		{
			Animation = animation;
			mLoop = loop;
		}

		public Animation Animation { get; private set; }
	}
}
