// Stand-in for the Unity engine's Time: the host's frame step, scaled by timeScale.
namespace UnityEngine
{
	public class Time
	{
		internal static float mTime;
		internal static float mRealtime;
		internal static float mFrameStep = 1f / 30f;

		public static float timeScale = 1;

		public static float deltaTime { get { return mFrameStep * timeScale; } }
		public static float realtimeSinceStartup { get { return mRealtime; } }
	}
}
