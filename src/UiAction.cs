/// <summary>
/// An action. Parkour matches Name to trigger names and reads the skeleton index from the digits in
/// SkeletionName.
/// </summary>
public class UiAction
{
	public string AnimationName;
	public string AtlasName;
	public string Customs;
	public string ID;
	public int Level;
	public string Name;
	public int Price;
	public string SkeletionName;
	public string SpriteName;
}
