// Stand-in for the Unity engine's Collider (no physics or rendering here; only its state is kept).
namespace UnityEngine
{
	public class Collider : Behaviour
	{
	}
}
