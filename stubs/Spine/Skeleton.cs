// Replaces spine-csharp's Skeleton: the posed instance of a skeleton. Without the art it keeps only
// its colour's alpha `a`; skin, pose and time have nothing to change.
namespace Spine
{
	public class Skeleton
	{
		public float a = 1;

		public void SetSkin(string skinName)
		{
		}

		public void SetToSetupPose()
		{
		}
	}
}
