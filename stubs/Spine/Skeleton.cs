// Replaces spine-csharp's Skeleton: the posed instance of a skeleton. Without the art it keeps its
// skin, the animation it is posed in, its time and its colour's alpha `a`.
namespace Spine
{
	public class Skeleton
	{
		public float a = 1;
		internal string mSkin;
		internal string mPose;
		internal float mTime;

		public void SetSkin(string skinName)
		{
			mSkin = skinName;
		}

		public void SetToSetupPose()
		{
			mPose = null;
		}

		internal void Update(float delta)
		{
			mTime += delta;
		}
	}
}
