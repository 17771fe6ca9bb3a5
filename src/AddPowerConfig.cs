/// <summary>
/// Requests PowerNum more power for the role RoleID.
/// </summary>
public class AddPowerConfig
{
	public int PowerNum;
	public string RoleID;
}
