// Stand-in for the Unity engine's HideInInspector attribute (editor behaviour; nothing to do here).
namespace UnityEngine
{
	public class HideInInspector : System.Attribute
	{
	}
}
