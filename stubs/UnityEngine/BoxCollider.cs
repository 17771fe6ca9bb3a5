// Stand-in for the Unity engine's BoxCollider (no physics or rendering here; only its state is kept).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
