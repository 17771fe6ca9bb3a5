/// <summary>
/// A tip entry naming its atlas and sprite.
/// </summary>
public class UiTip
{
	public string AtlasName;
	public string ID;
	public string Name;
	public string SpriteName;
}
