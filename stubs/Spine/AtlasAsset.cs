// Replaces spine-unity's AtlasAsset: the materials of a Spine atlas.
using UnityEngine;

public class AtlasAsset : ScriptableObject
{
	public Material[] materials;
}
