// Stand-in for the Unity engine's WaitForSeconds: a coroutine waits that many scaled seconds.
namespace UnityEngine
{
	public class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}
}
