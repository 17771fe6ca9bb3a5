/// <summary>
/// A level entry with costs and two scene names, Hdscene and Sdscene.
/// </summary>
public class UiLevel
{
	public string AtlasName;
	public int Diamond;
	public int Gold;
	public string Hdscene;
	public string ID;
	public int Level;
	public string Name;
	public string Sdscene;
	public string SpriteName;
}
