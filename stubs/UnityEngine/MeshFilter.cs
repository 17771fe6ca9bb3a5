// Stand-in for the Unity engine's MeshFilter (no physics or rendering here; only its state is kept).
namespace UnityEngine
{
	public class MeshFilter : Component
	{
	}
}
