/*
 * Carries a role's completion map, which starts empty rather than null.
 */
using System.Collections.Generic;

public class SaveCompleteListConfig
{
	public Dictionary<string, List<int>> completeList = new Dictionary<string, List<int>>();
	public string RoleId;
}
