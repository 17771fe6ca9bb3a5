/// <summary>
/// Pairs a count name with a role id.
/// </summary>
public class CountAndRole
{
	public string countName;
	public string roleID;
}
