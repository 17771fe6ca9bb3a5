// Stand-in for the Unity engine's Renderer (no physics or rendering here; only its state is kept).
namespace UnityEngine
{
	public class Renderer : Behaviour
	{
	}
}
