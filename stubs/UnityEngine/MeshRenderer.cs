// Stand-in for the Unity engine's MeshRenderer (no physics or rendering here; only its state is kept).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
