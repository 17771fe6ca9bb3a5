// Stand-in for the Unity engine's TextAsset: a text file asset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string mText;

		public TextAsset(string text)
		{
			mText = text;
		}

		public string text { get { return mText; } }
	}
}
