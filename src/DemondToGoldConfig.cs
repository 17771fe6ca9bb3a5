/// <summary>
/// A diamond amount and a gold amount for one role.
/// </summary>
public class DemondToGoldConfig
{
	public int DemondNum;
	public int GoldNum;
	public string RoleId;
}
