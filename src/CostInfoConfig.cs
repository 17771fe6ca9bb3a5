/// <summary>
/// Pairs an entity id with a role id.
/// </summary>
public class CostInfoConfig
{
	public string EntityID;
	public string RoleID;
}
