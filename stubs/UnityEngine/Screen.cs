// Stand-in for the Unity engine's Screen: a fixed landscape phone screen.
namespace UnityEngine
{
	public class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
