/*
 * A number and a star map for a role; the map starts empty.
 */
using System.Collections.Generic;

public class SaveGoldConfig
{
	public int Num;
	public string RoleId;
	public Dictionary<string, int> starNum = new Dictionary<string, int>();
}
