// Stand-in for the Unity engine's Rigidbody: each frame it moves its transform by velocity times
// deltaTime (no gravity, no collisions).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}
}
