// Stand-in for the Unity engine's SystemInfo.
namespace UnityEngine
{
	public class SystemInfo
	{
		public static int graphicsDeviceID { get { return 0; } }
	}
}
