// Replaces spine-csharp's AtlasPage: one texture page of an atlas, filled in by a TextureLoader.
namespace Spine
{
	public class AtlasPage
	{
		public object rendererObject;
		public int width;
		public int height;
	}
}
