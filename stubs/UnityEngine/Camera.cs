// Stand-in for the Unity engine's Camera (no physics or rendering here; only its state is kept).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}
}
