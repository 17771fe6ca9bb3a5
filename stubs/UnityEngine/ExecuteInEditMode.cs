// Stand-in for the Unity engine's ExecuteInEditMode attribute (editor behaviour; nothing to do here).
namespace UnityEngine
{
	public class ExecuteInEditMode : System.Attribute
	{
	}
}
