// Stand-in for the Unity engine's Input: keys and touches the host set for the current frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Input
	{
		internal static HashSet<KeyCode> mDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> mHeld = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> mUp = new HashSet<KeyCode>();
		internal static Touch[] mTouches = new Touch[0];

		public static bool GetKey(KeyCode key)
		{
			return mHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return mDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return mUp.Contains(key);
		}

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Touch[] touches { get { return mTouches; } }
	}
}
