/// <summary>
/// An achievement entry with its ids, name, atlas and sprite.
/// </summary>
public class UiAchievement
{
	public string AchievementId;
	public string AtlasName;
	public string ID;
	public string Name;
	public string SpriteName;
}
