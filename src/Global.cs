/*
 * Shared static state for the whole game: the server address and the URLs built from it, catalogs
 * keyed by id, the signed-in user and current role, and per-run values such as distance, timer,
 * power and isOver that Parkour reads and writes. Two lookups find roles among the leaderboard
 * roles, and returnScore turns two rankings into challenge points. Startup.NewProcess snapshots
 * these fields once and resets them from that snapshot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class Global
{
	public static string ServerUrl = "http://127.0.0.1:8080/";
	/// <summary>
	/// These are computed on every read, so setting ServerUrl at run time, as Program does, also
	/// moves section.xml, the notice and the bundle folder.
	/// </summary>
	public static string SectionXmlSource { get { return ServerUrl + "section.xml"; } }
	public static string NotiSource { get { return ServerUrl + "noti.txt"; } }
	public static string BundleUrl { get { return ServerUrl + "Assetbundles/"; } }

	public static Dictionary<string, UiAchievement> Achievements = new Dictionary<string, UiAchievement>();
	public static List<string> ActionBuyList = new List<string>();
	public static int ActionCompleteNum;
	public static Dictionary<string, UiAction> Actions = new Dictionary<string, UiAction>();
	public static int AddPower;
	public static Dictionary<string, GameObject> AnimationPrefabInShop = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> AnimationPrefabsInScene = new Dictionary<string, GameObject>();
	// 第3关以后的关卡场景所在的资源包
	public static string AssetName = "Parkour.u32";
	public static ChallengeOp beginChallenge;
	public static bool canUpdateChallengeList;
	public static bool canUpdateRequestList;
	public static string challengeRoleId;
	public static UiFashion ClothesUiFashion;
	public static bool controlStyle;
	public static string currentFashionDressId;
	/// <summary>
	/// It starts as an empty Role rather than null, so its fields can be read before any role is
	/// loaded.
	/// </summary>
	public static Role CurrentRole = new Role();
	public static GameObject CurrentViewGo;
	public static string customId;
	public static Dictionary<string, UiCustom> Customs = new Dictionary<string, UiCustom>();
	public static string DaoShuShiJian;
	// 本安装包的名字，与section.xml中package行(PackageId)的name比较以发现新版本
	public static string DefaultPackageName = "parkour1.u32";
	public static float distance;
	public static bool fashionDress;
	public static Dictionary<string, UiFashion> Fashions = new Dictionary<string, UiFashion>();
	public static int FirstClickShopBtn;
	public static int FunStatus;
	public static int gameStyle;
	public static List<int> GiftFashionId = new List<int>();
	public static Dictionary<string, UiGift> Gifts = new Dictionary<string, UiGift>();
	public static int goldBuff;
	public static UiFashion HatUiFashion;
	public static Dictionary<string, UiFashion> HaveFashions = new Dictionary<string, UiFashion>();
	public static Dictionary<string, UiHelp> Helps = new Dictionary<string, UiHelp>();
	public static bool isClothes;
	public static bool isHat;
	/// <summary>
	/// It is 0 while a run goes on. Parkour sets 1 when the distance is reached and -1 when hearts
	/// or time run out, and stops updating once it is nonzero.
	/// </summary>
	public static int isOver;
	public static bool isShose;
	public static bool isTie;
	public static bool isUmbrella;
	public static bool isUpDateNoti;
	public static Dictionary<string, UIAtlas> LevelCustomAtlases = new Dictionary<string, UIAtlas>();
	public static string LevelName;
	public static Dictionary<string, UiLevel> Levels = new Dictionary<string, UiLevel>();
	public static int levels;
	public static int lifeBuff;
	public static int LoadOnce;
	public static Dictionary<string, UiLottery> Lotteries = new Dictionary<string, UiLottery>();
	public static Dictionary<string, UiMission> Missions = new Dictionary<string, UiMission>();
	public static int mixAction;
	public static float mixMeter;
	public static float mixTime;
	public static StageDifficultyConfig mStageDifficultyConfig;
	public static User myUser = new User();
	public static int NewDiamond;
	public static int NewGold;
	public static string NewVersion;
	public static int noLevel;
	public static string Noti;
	public static string PackageId = "1";
	public static string PackageName;
	public static int playingGlod;
	/// <summary>
	/// Parkour takes its heart count from this at start, after each hit and after a revival.
	/// </summary>
	public static int power;
	public static Dictionary<int, Role> retrunRoles = new Dictionary<int, Role>();
	public static bool returnCustom;
	public static bool returnLevel;
	public static int RewardGold;
	public static List<Role> RoleList = new List<Role>();
	public static Dictionary<string, List<string>> RoleNames = new Dictionary<string, List<string>>();
	public static string SceneName;
	public static UiFashion ShoseUiFashion;
	// true: 显示触摸按键并用触摸控制(KongZhi)
	public static bool showKeys = true;
	public static int slowBuff;
	public static int speedBuff;
	/// <summary>
	/// Parkour sets this at the finish to the remaining hearts, capped at 3.
	/// </summary>
	public static int starNum;
	public static string[] strLevels = new string[]
	{
		"Parkour1.1", "Parkour1.3", "Parkour1.6",
		"Parkour2.2", "Parkour2.4", "Parkour2.6",
		"Parkour3.2", "Parkour3.5", "Parkour3.6",
		"Parkour4.4", "Parkour4.5", "Parkour4.6",
		"Parkour5.1", "Parkour5.2", "Parkour5.3"
	};
	/// <summary>
	/// These are the leaderboard roles. returnRoleRanking searches only these, while returnRole
	/// also searches retrunRoles.
	/// </summary>
	public static Dictionary<string, Role> TenRoles = new Dictionary<string, Role>();
	public static UiFashion TieUiFashion;
	/// <summary>
	/// Parkour counts this down by the frame time and clamps it to 0 on a time-out.
	/// </summary>
	public static float timer;
	public static Dictionary<string, UiTip> TipDictionary = new Dictionary<string, UiTip>();
	// 关卡要跑完的距离(米)
	public static float totalDistance = 500f;
	public static List<string> UiAtlasLevelList = new List<string>();
	public static List<string> UiAtlasNameList = new List<string>();
	public static UiFashion UmbrellaUiFashion;
	public static int unlimitedAction;
	public static float unlimitedMeter;
	public static int WinScoringNum;

	/// <summary>
	/// It finds the role by _id among the TenRoles values and gives 0 when the role is not there,
	/// the same as unranked.
	/// </summary>
	public static int returnRoleRanking(string roleId)
	{
		Role mRole = TenRoles.Values.FirstOrDefault(r => r._id == roleId);
		return mRole == null ? 0 : mRole.rankings;
	}

	/// <summary>
	/// TenRoles are searched first, so a role present in both gives the TenRoles copy; the result
	/// is null when neither has it.
	/// </summary>
	public static Role returnRole(string roleId)
	{
		return TenRoles.Values.Concat(retrunRoles.Values).FirstOrDefault(r => r._id == roleId);
	}

	// 排名1最好，0为未上榜：赢了排名更好的角色得分更多，输给他扣分更少
	public static Scores returnScore(int myRanking, int challengeRanking)
	{
		// With my ranking 5 and the rival's 2, the result is 20 and -5; my 0 against a rival's 7
		// also counts as stronger. A rival at 0 or at an equal ranking gives 10 and -10.
		bool stronger = challengeRanking > 0 && (myRanking == 0 || challengeRanking < myRanking);
		return new Scores { WinScore = stronger ? 20 : 10, LoseScore = stronger ? -5 : -10 };
	}
}
