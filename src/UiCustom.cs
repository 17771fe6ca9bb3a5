/// <summary>
/// A level entry with gold and diamond costs and its scene name.
/// </summary>
public class UiCustom
{
	public string AtlasName;
	public string Customs;
	public int Diamond;
	public int Gold;
	public string ID;
	public int Level;
	public string Name;
	public string SceneName;
	public string SpriteName;
}
