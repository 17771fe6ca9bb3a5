// Stand-in for the Unity engine's Touch: one finger on the screen.
namespace UnityEngine
{
	public struct Touch
	{
		internal Vector2 mPosition;

		public Vector2 position { get { return mPosition; } }
	}
}
