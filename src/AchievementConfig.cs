/// <summary>
/// Links an achievement id and a number to a role.
/// </summary>
public class AchievementConfig
{
	public string _id;
	public string AchievementId;
	public int Number;
	public string RoleId;
}
