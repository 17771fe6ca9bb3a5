// Stand-in for the Unity engine's AssetBundle. A placeholder bundle is a text file with one asset
// name a line; each asset is resolved like Resources.Load of its name.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		string[] mAssetNames;

		internal AssetBundle(string text)
		{
			mAssetNames = text.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
		}

		public Object mainAsset { get { return mAssetNames.Length > 0 ? Load(mAssetNames[0].Trim()) : null; } }

		public Object Load(string name)
		{
			foreach (string asset in mAssetNames)
			{
				if (asset.Trim() == name) return Resources.Load(name);
			}
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			mDestroyed = true;
		}
	}
}
