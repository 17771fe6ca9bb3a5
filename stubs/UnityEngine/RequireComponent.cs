// Stand-in for the Unity engine's RequireComponent attribute (an editor rule; nothing to do here).
namespace UnityEngine
{
	public class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type requiredComponent, System.Type requiredComponent2)
		{
		}
	}
}
