/*
 * An account name and pwd, with a RoleList that starts empty.
 */
using System.Collections.Generic;

public class User
{
	public string name;
	public string pwd;
	public Dictionary<string, string> RoleList = new Dictionary<string, string>();
}
