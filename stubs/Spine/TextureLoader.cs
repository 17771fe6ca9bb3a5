// Replaces spine-csharp's TextureLoader: loads and unloads the texture of an atlas page.
namespace Spine
{
	public interface TextureLoader
	{
		void Load(AtlasPage page, string path);
		void Unload(object texture);
	}
}
