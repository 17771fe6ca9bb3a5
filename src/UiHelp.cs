/// <summary>
/// A help entry with its type, atlas and sprite.
/// </summary>
public class UiHelp
{
	public string AtlasName;
	public string ID;
	public string Name;
	public string SpriteName;
	public string Type;
}
