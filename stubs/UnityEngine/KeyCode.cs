// Stand-in for the Unity engine's KeyCode: the keys the scripts read.
namespace UnityEngine
{
	public enum KeyCode
	{
		Return,
		E,
		K,
		U,
		Home,
		Mouse0
	}
}
