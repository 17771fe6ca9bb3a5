/*
 * A player role as loaded and saved: its id, owner and name, money, diamonds, power, score and
 * ranking, best results, and maps of items, achievements, stars, completed levels and challenges.
 */
using System.Collections.Generic;

public class Role
{
	public string _id;
	/// <summary>
	/// Every map starts empty, so a new Role() has no null collections.
	/// </summary>
	public Dictionary<string, string> AcceptedChallengeList = new Dictionary<string, string>();
	public Dictionary<string, string> achievements = new Dictionary<string, string>();
	public string cards;
	public int challengeTime;
	public Dictionary<string, ChallengeOp> CompleteChallengeList = new Dictionary<string, ChallengeOp>();
	public Dictionary<string, List<int>> completeList = new Dictionary<string, List<int>>();
	public int DiamondNum;
	public Dictionary<string, string> Entitys = new Dictionary<string, string>();
	public int GetChallengeTime;
	public Dictionary<string, string> HoldEntitys = new Dictionary<string, string>();
	public int LoadNum;
	public string maxAction;
	public string maxGold;
	public string maxMeter;
	public string maxScore;
	public int mixMaxAction;
	public int mixMaxGlod;
	public float mixMaxMeter;
	public float mixTime;
	public int money;
	public string name;
	public string owner;
	public int perfectPass;
	public int power;
	/// <summary>
	/// 1 is the best ranking and 0 means unranked, as Global.returnScore reads it.
	/// </summary>
	public int rankings;
	public int Score;
	public string serverId;
	public Dictionary<string, int> starNum = new Dictionary<string, int>();
	public Dictionary<string, string> WaitForAcceptChallenge = new Dictionary<string, string>();
}
