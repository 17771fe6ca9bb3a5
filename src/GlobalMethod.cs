using UnityEngine;
using System.Collections.Generic;
using System;

public class GlobalMethod : MonoBehaviour
{
	private GameObject loadingGameObject;
	GameObject mObj;
	void Awake()
	{
		loadingGameObject = Resources.Load ("LoadingAnimation") as GameObject;
	}
	void AnotherTry()
	{

		StageDifficultyConfig config = new StageDifficultyConfig () { _id ="1" };
		StartCoroutine (ConvertHelper.Send<StageDifficultyConfig,StageDifficultyConfig> (ExchangeMethod.MonLevelData, config, delegate(StageDifficultyConfig result) {
			Global.mStageDifficultyConfig = result;
			
		}));
	}
	void Start ()
	{
#if UNITY_IPHONE || UNITY_IOS
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "ios");
		Umeng.Analytics.SetLogEnabled(true);
#endif
	}
	/// <summary>
	/// 尝试进入游戏
	/// </summary>
	public void Try ()
	{
		HeroDifficultyConfig config = new HeroDifficultyConfig () { _id = "1" };
		StartCoroutine (ConvertHelper.Send<HeroDifficultyConfig, HeroDifficultyConfig> (ExchangeMethod.Lineup, config, delegate(HeroDifficultyConfig result) {
		}));
	}
	/// <summary>
	/// 创建新账号
	/// </summary>
	public void createCountAuto (string mName, Action<User> action)
	{
		User user = new User () { name = mName, RoleList = new Dictionary<string, string>() };

		StartCoroutine (ConvertHelper.Send<User, User> (ExchangeMethod.CreateCountAuto, user, delegate(User result) {
			
			action (result);
		}));
	}
	/// <summary>
	/// 登录
	/// </summary>
	public void Load (string count, string password, Action<User> action)
	{
		User user = new User () { name = count, pwd = password };
		StartCoroutine (ConvertHelper.Send<User, User> (ExchangeMethod.Load, user, delegate(User result) {
			
			action (result);
		}));
	}
	/// <summary>
	/// 通过外部创建角色
	/// </summary>
	public void createRole (string Rolename, int mRanking, int mScore, Action<Role> action)
	{
		
		Role myRole = new Role () {		name = Rolename, 
										owner = Global.myUser.name,
										cards = "0", 
										Score = mScore, 
										money = 5000, 
										rankings = mRanking, 
										maxScore = "0",
										maxMeter = "0",
										maxGold = "0",
										maxAction = "0",
										challengeTime = 3,
										GetChallengeTime = 5,
										serverId = "1",
										mixMaxMeter = 0,
										mixMaxGlod = 0,
										mixMaxAction = 0,
										mixTime = 0,
										power = 15
												};
										

		StartCoroutine (ConvertHelper.Send<Role, Role> (ExchangeMethod.CreateRole, myRole, delegate(Role result) {
			action (result);
		}));
	}
	/// <summary>
	/// 通过内部创建角色
	/// </summary>
	public void createRole (string Rolename, Action<Role> action)
	{
		Role myRole = new Role () {		name = Rolename, 
										owner = Global.myUser.name,
										cards = "0", 
										Score = 1000, 
										money = 5000, 
										rankings = 0, 
										maxScore = "0",
										maxMeter = "0",
										maxGold = "0",
										maxAction = "0",
										challengeTime = 0,
										GetChallengeTime = 0,
										serverId = "1",
										mixMaxMeter = 0,
										mixMaxGlod = 0,
										mixMaxAction = 0,
										mixTime = 0,
										power = 15
												};
										

		
		
		StartCoroutine (ConvertHelper.Send<Role, Role> (ExchangeMethod.CreateRole, myRole, delegate(Role result) {
			action (result);
		}));
	}
	/// <summary>
	/// 登录角色
	/// </summary>
	public void LoadRoleTry (string countName, string serverId, Action<Role> action)
	{
		Role role = new Role () { serverId = serverId, owner = countName };
		StartCoroutine (ConvertHelper.Send<Role, Role> (ExchangeMethod.LoadRole, role, delegate(Role result) {
			action (result);
			
		}));
	}

	/// <summary>
	/// 登录角色
	/// </summary>
	public void LoadRoleById (string id, Action<Role> action)
	{
		StartCoroutine (ConvertHelper.Send<string, Role> (ExchangeMethod.LoadRoleById, id, delegate(Role result) {
			action (result);
			
		}));
	}

	/// <summary>
	/// 宝石消费
	/// </summary>
	public void Cost (string EntityId,Action<Role> action)
	{
		CostInfoConfig costConfig = new CostInfoConfig(){EntityID = EntityId,RoleID = Global.CurrentRole._id};
		StartCoroutine (ConvertHelper.Send<CostInfoConfig, Role> (ExchangeMethod.Cost, costConfig, delegate(Role result) {
			action (result);
		}));

	}

	/// <summary>
	/// 赠送服饰消费
	/// </summary>
	public void CostGiftFashions (string EntityId,Action<Role> action)
	{
		CostInfoConfig costConfig = new CostInfoConfig(){EntityID = EntityId,RoleID = Global.CurrentRole._id};
		StartCoroutine (ConvertHelper.Send<CostInfoConfig, Role> (ExchangeMethod.CostGift, costConfig, delegate(Role result) {
			action (result);
		}));
			
	}

	/// <summary>
	/// 服饰消费
	/// </summary>
	public void FashionCost (string EntityID,Action<Role> action)
	{
		CostInfoConfig costConfig = new CostInfoConfig(){EntityID = EntityID,RoleID = Global.CurrentRole._id};
		StartCoroutine (ConvertHelper.Send<CostInfoConfig, Role> (ExchangeMethod.Cost, costConfig, delegate(Role result) {
			action (result);
		}));
	}
	/// <summary>
	/// 刷新商店
	/// </summary>
	public void refreshShop (Action<List<Entitys>> action)
	{
		StartCoroutine (ConvertHelper.Send<int, List<Entitys>> (ExchangeMethod.Shop, 1, delegate(List<Entitys> result) {
			action (result);
		}));
	}
/// <summary>
/// 刷新背包
/// </summary>
	public void refreshBag (Action<Role> action)
	{
		CountAndRole config = new CountAndRole () { countName = Global.myUser.name, roleID = Global.CurrentRole._id };
		StartCoroutine (ConvertHelper.Send<CountAndRole,Role> (ExchangeMethod.LoadRole, config, delegate(Role result) {
			action (result);
		}));

	}
	/// <summary>
	/// 获得好友列表
	/// </summary>
	public void getFriends (Action<Dictionary<int, Role>> action)
	{
		CountAndRole config = new CountAndRole () { countName = Global.myUser.name, roleID =Global.CurrentRole._id };
		StartCoroutine (ConvertHelper.Send<CountAndRole, Dictionary<int, Role>> (ExchangeMethod.GetFriends, config, delegate(Dictionary<int, Role> result) {
			action (result);
		}));
	}

	/// <summary>
	/// 获得十个角色
	/// </summary>
	public void getTenRole (Action<Dictionary<string, Role>> action)
	{
		CountAndRole config = new CountAndRole () { countName = Global.myUser.name, roleID =Global.CurrentRole._id };
		StartCoroutine (ConvertHelper.Send<CountAndRole, Dictionary<string, Role>> (ExchangeMethod.GetTenRoles, config, delegate(Dictionary<string, Role> result) {
			action (result);
		}));

	}
	
	/// <summary>
	/// 获得可挑战的好友列表
	/// </summary>
	public void getChallengeFriends (Action<Dictionary<int, Role>> action)
	{
		StartCoroutine (ConvertHelper.Send<Role, Dictionary<int, Role>> (ExchangeMethod.GetChallengeFriends, Global.CurrentRole, delegate(Dictionary<int, Role> result) {
			action (result);
		}));
	}
	/// <summary>
	/// 获得角色记录
	/// </summary>
	public void getChallengeRoles (Action<Dictionary<int, Role>> action)
	{
		CountAndRole config = new CountAndRole () { countName = Global.myUser.name, roleID = Global.CurrentRole._id };
		StartCoroutine (ConvertHelper.Send<CountAndRole, Dictionary<int, Role>> (ExchangeMethod.ChallengeResult, config, delegate(Dictionary<int, Role> result) {
			action (result);
		}));
	}
	/// <summary>
	/// 获得被挑战列表
	/// </summary>
	public void getAcceptChallenge (Action<Dictionary<int, Role>> action)
	{
		CountAndRole config = new CountAndRole () { countName = Global.myUser.name, roleID = Global.CurrentRole._id };
		StartCoroutine (ConvertHelper.Send<CountAndRole, Dictionary<int, Role>> (ExchangeMethod.GetAcceptChallenge, config, delegate(Dictionary<int, Role> result) {
			action (result);
		}));
	}
	/// <summary>
	/// 开始挑战
	/// </summary>
	public void Challenge (ChallengeOp mChallengeOp, Action<int> action)
	{
		StartCoroutine (ConvertHelper.Send<ChallengeOp, int> (ExchangeMethod.Challenge, mChallengeOp, delegate(int result) {
			action (result);
		}));
	}
	/// <summary>
	/// 同意挑战
	/// </summary>
	public void AcceptChallenge (ChallengeOp mChallengeOp, Action<int> action)
	{
		StartCoroutine (ConvertHelper.Send<ChallengeOp, int> (ExchangeMethod.AcceptChallenge, mChallengeOp, delegate(int result) {
			action (result);
		}));
	}
	/// <summary>
	/// 拒绝挑战
	/// </summary>
	public void RefuseChallenge (string BeginId, Action<int> action)
	{

		ChallengeOp mChallengeOp = new ChallengeOp () { BeginId = BeginId, EndId = Global.CurrentRole._id };
		StartCoroutine (ConvertHelper.Send<ChallengeOp, int> (ExchangeMethod.RefuseChallenge, mChallengeOp, delegate(int result) {
			action (result);
		}));

	}
	/// <summary>
	/// 保存角色
	/// </summary>
	public void SaveRole (Role mRole, Action<string> action)
	{
		Role myRole = Global.CurrentRole;	
		StartCoroutine (ConvertHelper.Send<Role, string> (ExchangeMethod.SaveRoles, myRole, delegate(string result) {

			action (result);

		}));
	}
	
	/// <summary>
	/// 保存账号
	/// </summary>
	public void SaveUser (User mUser, Action<string> action)
	{
		User user = Global.myUser;
		
		StartCoroutine (ConvertHelper.Send<User, string> (ExchangeMethod.SaveUser, user, delegate(string result) {
			action (result);
		}));
	}
	
	/// <summary>
	/// 挑战结果
	/// </summary>
	/// <param name="config">Config.</param>
	/// <param name="action">Action.</param>
	public void ChallengeResult (ChallengeOp config, Action<Role> action)
	{
		StartCoroutine (ConvertHelper.Send<ChallengeOp, Role> (ExchangeMethod.ChallengeResult, config, delegate(Role result) {
			action (result);
			if (result == null) {
				Debug.Log ("is null");
			}
		}));
	}

	/// <summary>
	/// 保存成就
	/// </summary>
	/// <param name="config">Config.</param>
	/// <param name="action">Action.</param>
	public void saveAchievement (AchievementConfig config, Action<string> action)
	{
		StartCoroutine (ConvertHelper.Send<AchievementConfig, string> (ExchangeMethod.SaveAchievement, config, delegate(string result) {
			action (result);
		}));
	}
	/// <summary>
	/// 完成一个成就
	/// </summary>
	/// <param name="EntityId">Entity identifier.</param>
	/// <param name="num">Number.</param>
	public void passAchievementConfig (string EntityId, int num)
	{
		AchievementConfig config = new AchievementConfig () { _id = EntityId, Number = num };
		saveAchievement (config, passAchievementConfigCallback);
	}
	private void passAchievementConfigCallback (string AchievementId)
	{
		bool isOk = false;
		if (!AchievementId.Equals ("no")) {
			foreach (KeyValuePair<string, string> item in Global.CurrentRole.achievements) {
				if (item.Key.Equals (AchievementId))
				{
					isOk = true;
					break;
				}
			}
			if(!isOk)
			{
				Global.CurrentRole.achievements.Add(AchievementId,AchievementId);
			}
		}
		Global.WinScoringNum++;
	}


	/// <summary>
	/// 保存一个局外金币数量(加减)
	/// </summary>
	/// <param name="goldConfig">Gold config.</param>
	public void SaveGold (SaveGoldConfig goldConfig,Action<Role> action)
	{
		StartCoroutine (ConvertHelper.Send<SaveGoldConfig,Role> (ExchangeMethod.SaveGold, goldConfig, delegate(Role result) {
			action (result);
		}));
	}

	/// <summary>
	/// 保存历史最高纪录
	/// </summary>
	/// <param name="goldConfig">Gold config.</param>
	/// <param name="action">Action.</param>
	public void SaveScore(SaveGoldConfig goldConfig,Action<Role> action)
	{
		StartCoroutine (ConvertHelper.Send<SaveGoldConfig,Role> (ExchangeMethod.SaveScore, goldConfig, delegate(Role result) {
			action (result);
		}));
	}

	/// <summary>
	/// 保存一个局外钻石数量(加减)
	/// </summary>
	/// <param name="goldConfig">Gold config.</param>
	public void SaveDiamond(SaveGoldConfig goldConfig,Action<Role> action)
	{
		Debug.LogWarning ("role id: " + goldConfig.RoleId);
		goldConfig.starNum = null;
		StartCoroutine(ConvertHelper.Send<SaveGoldConfig,Role> (ExchangeMethod.SaveDiamond,goldConfig,delegate(Role result) {
			action(result);
		}));
	}

	/// <summary>
	/// 添加钻石,供本地调试使用
	/// </summary>
	public void SaveDiamondForTesting(SaveGoldConfig goldConfig,Action<Role> action){
		goldConfig.starNum = null;
		Global.CurrentRole.DiamondNum += goldConfig.Num;
		action (Global.CurrentRole);
	}
	
	
	/// <summary>
	/// 钻石兑换金币
	/// </summary>
	public void DemondToGold(DemondToGoldConfig goldConfig,Action<Role> action)
	{
		StartCoroutine(ConvertHelper.Send<DemondToGoldConfig,Role> (ExchangeMethod.DemondToGold,goldConfig,delegate(Role result) {
			action(result);
		}));
	}
	/// <summary>
	/// 保存一个局内金币数量(加减)
	/// </summary>
	/// <param name="goldConfig">Gold config.</param>
	public void SaveLoadGold(SaveGoldConfig goldConfig,Action<Role> action)
	{
		StartCoroutine (ConvertHelper.Send<SaveGoldConfig,Role> (ExchangeMethod.SaveLoadGold, goldConfig, delegate(Role result) {
			action (result);
		}));
	}

	/// <summary>
	/// 完成指定性格的关卡
	/// </summary>
	/// <param name="listConfig">List config.</param>
	/// <param name="action">Action.</param>
	public void SaveCompleteList (SaveCompleteListConfig listConfig, Action<Role> action)
	{
		
		StartCoroutine (ConvertHelper.Send<SaveCompleteListConfig,Role> (ExchangeMethod.SaveCompleteList, listConfig, delegate(Role result) {
			action (result);
			
		}));
	}
	
	public void SaveFinshCostomConfig(FinshCostomConfig listConfig, Action<Role> action)
	{
		StartCoroutine (ConvertHelper.Send<FinshCostomConfig,Role> (ExchangeMethod.SaveFinishCustoms, listConfig, delegate(Role result) {
			action (result);
			
		}));	
	}




	/// <summary>
	/// 保存装备
	/// </summary>

	public void SaveEquipped (Role  mRole, Action<Role> action)
	{
		StartCoroutine (ConvertHelper.Send<Role,Role> (ExchangeMethod.Equipped, mRole, delegate(Role result) {
			action (result);
			
		}));
	}
	
	public void GetAdConfig (string adId, Action<AdModelConfig> action)
	{
		StartCoroutine (ConvertHelper.Send<string,AdModelConfig> (ExchangeMethod.GetAdConfig, adId, delegate(AdModelConfig result) {
			
			action (result);
		}));
		
	}

	/// <summary>
	/// 体力添加
	/// </summary>
	/// <param name="addpowerConfig">Addpower config.</param>
	/// <param name="action">Action.</param>
	public void AddPower(AddPowerConfig addpowerConfig,Action<string> action)
	{
		StartCoroutine(ConvertHelper.Send<AddPowerConfig,string>(ExchangeMethod.Addpower,addpowerConfig,delegate(string result) {
			action(result);
		}));
		
	}
	
	/// <summary>
	/// 赠送礼物
	/// </summary>
	public void CostGift (List<string> config, Action<Role> action)
	{

		StartCoroutine (ConvertHelper.Send<List<string>, Role> (ExchangeMethod.CostGift, config, delegate(Role result) {
			action (result);
		}));
	}
		
	/// <summary>
	/// 加载背景
	/// </summary>
	public void CreateLoading(Transform targetTransform)
	{
		mObj = Instantiate (loadingGameObject) as GameObject;
		mObj.transform.parent = targetTransform;
		mObj.transform.localPosition = new Vector3 (0f, 0f, -30);
		mObj.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// 删除背景
	/// </summary>
	public void DeleteLoading()
	{
		Destroy (mObj);
	}
}
