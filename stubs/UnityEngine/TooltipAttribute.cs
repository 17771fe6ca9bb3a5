// Stand-in for the Unity engine's Tooltip attribute (inspector text; nothing to do here).
namespace UnityEngine
{
	public class TooltipAttribute : System.Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}
