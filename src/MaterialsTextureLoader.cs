/*
 * Supplies Spine atlas pages from materials already held by an AtlasAsset. Each page takes the
 * first material whose main texture is named like the page file without its extension, e.g.
 * "hero.png" gives "hero", along with that texture's size. Unload does nothing.
 */
using System.IO;
using UnityEngine;
using Spine;
using Debug = UnityEngine.Debug;

public class MaterialsTextureLoader : TextureLoader {
	AtlasAsset atlasAsset;

	public MaterialsTextureLoader (AtlasAsset atlasAsset) {
		this.atlasAsset = atlasAsset;
	}

	public void Load (AtlasPage page, string path) {
		var pageName = Path.GetFileNameWithoutExtension(path);
		Material material = null;
		foreach (var m in atlasAsset.materials) {
			if (m.mainTexture.name == pageName) {
				material = m;
				break;
			}
		}
		if (material == null) {
			Debug.LogWarning("Material with texture name \"" + pageName + "\" not found for atlas asset: " + atlasAsset.name, atlasAsset);
			return;
		}

		page.rendererObject = material;
		page.width = material.mainTexture.width;
		page.height = material.mainTexture.height;
	}

	public void Unload (object texture) {
		
	}
}
