// Stand-in for the Unity engine's GUITexture (no physics or rendering here; only its state is kept).
namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
	}
}
