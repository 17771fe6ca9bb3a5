// Stand-in for the Unity engine's Random.
namespace UnityEngine
{
	public class Random
	{
		internal static System.Random mRandom = new System.Random();

		public static float Range(float min, float max)
		{
			// Never returns max, though Unity's float Range is inclusive.
			return min + (float)mRandom.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : mRandom.Next(min, max);
		}
	}
}
