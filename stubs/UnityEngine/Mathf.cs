// Stand-in for the Unity engine's Mathf.
namespace UnityEngine
{
	public struct Mathf
	{
		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}

		public static float Min(float a, float b)
		{
			return System.Math.Min(a, b);
		}
	}
}
