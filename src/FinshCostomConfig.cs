/*
 * Holds a role id, four numbered groups of _id, AchievementId and Number fields, and two counts.
 * Its completion and star maps start empty rather than null.
 */
using System.Collections.Generic;

public class FinshCostomConfig
{
	public string _id;
	public string _id2;
	public string _id3;
	public string _id4;
	public string AchievementId;
	public string AchievementId2;
	public string AchievementId3;
	public string AchievementId4;
	public Dictionary<string, List<int>> completeList = new Dictionary<string, List<int>>();
	public int Num;
	public int Number;
	public int Number2;
	public float Number3;
	public float Number4;
	public string RoleId;
	public Dictionary<string, int> starNum = new Dictionary<string, int>();
}
