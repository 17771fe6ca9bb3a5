// Stand-in for the Unity engine's Resources: the asset the host registered for a path, else a
// blank placeholder GameObject named after the last path segment (missing art).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Resources
	{
		internal static Dictionary<string, Object> mAssets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (!mAssets.ContainsKey(path))
			{
				mAssets[path] = EngineHost.Prefab(path.Substring(path.LastIndexOf('/') + 1));
			}
			return mAssets[path];
		}
	}
}
