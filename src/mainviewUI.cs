/*
 * Drives the main menu screen. On load it wires the button clicks, draws gold, diamonds,
 * completed-challenge count and power as number images, tracks consecutive daily logins in
 * PlayerPrefs, and totals the stat bonuses of held outfits into Global. Most buttons open a
 * sub-window through ShowView, which squeezes the background flat, instantiates the window under
 * contectsTransform, hides the main panel and restores the background. Outfit animations load
 * through a callback chain: the shop bundle is downloaded and then loaded, while each owned
 * outfit's bundle is downloaded one after another and finally loaded into
 * Global.AnimationPrefabsInScene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

public class mainviewUI : MonoBehaviour 
{
	public gunshiTest mGunshiTest;
    /// <summary>
    /// Assigned in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static mainviewUI Init;//用于静态调用
	public GameObject NotiGameObject;//版本更新提示Prefab
	public GameObject mainViewQuitWindows,mainViewStartWindows,mainViewStartLevelsWindows,mainViewFashionWindows,mainViewSceneWindows,mainViewToolWindows,rechargeViewWindows, dayViewWindows, awardViewWindows;
	public GlobalMethod myGlobalMethod;
	
	public GameObject mainviewPanel;
	//主界面按钮
	public GameObject btnMainViewStart, btnMainviewFashions, btnMainviewScenes, btnMainviewGold, btnMainviewChallenge, btnMainSystem;
	//主界面金钱砖石
	public GameObject btnMoney, btnRanking;
	public GameObject btnAddPower,btnAddDiamond,btnAddGold;//体力，钻石，硬币
	public GameObject btnLottery;//每日一抽
	
	//子界面面板，含背景面板
	public GameObject mainBGPanel;
	/// <summary>
	/// contectsTransform is the parent of every instantiated sub-window, loading indicator, update
	/// notice and daily-login window.
	/// </summary>
	public Transform anchorTransform, contectsTransform;
	
	//管理砖石数字显示
	public StringToNumimage DiamondStringToNumimage;
	public StringToNumimage DiamondStringToNumimage_PK;
	/// <summary>
	/// Draws the gold amount; fetched from this GameObject in Awake rather than assigned in the
	/// Inspector.
	/// </summary>
	private StringToNumimage mStringToNumimage;
	public StringToNumimage PowerStringToNumimage;
	//倒数计时
	public UILabel CountdownLabel;

	private UILabel currentNameLabel;
    private bool isGetTenRoleList = false;
    private bool isGetChallengeList = false;

    /// <summary>
    /// Maps an outfit type key to its four bonuses in the order gold, life, slow, speed; holding
    /// one entry per type means a newly worn item replaces the old one of the same type.
    /// </summary>
    private Dictionary<string, int[]> fashionType = new Dictionary<string,int[]>();
    private string assetBundleName;

    /// <summary>
    /// indexScene is the cursor into nameScenes and typeSenes, which are parallel arrays:
    /// nameScenes[i] is a bundle name and typeSenes[i] the type key it is stored under.
    /// </summary>
    private int indexScene;
    private string[] nameScenes;
    private string[] typeSenes;

    //提示新装扮
    public GameObject NewGiftTip;

    /// <summary>
    /// Last power value drawn; Update redraws only when Global.CurrentRole.power differs from it.
    /// </summary>
    private int oldPowerNum = 0;
	[HideInInspector]
	public bool isToolView = false ; 
	/// <summary>
	/// True only when the tool window was opened from the power button; the lottery button and
	/// Start set it to false.
	/// </summary>
	public bool isAddPower = false ;

    private GlobalMethod mGlobalMethod;

    /// <summary>
    /// Used both as the download name and as the file loaded in loadGO, so the bundle must contain
    /// the five animation assets loadGO asks for by name.
    /// </summary>
    public string shopAssetBunldName = "TieAnimationHatAnimationUmbrellaAnimationShoseAnimationClothesAnimation.u32"; // 商城资源名称
	/// <summary>
	/// Length in seconds of each half of the background squeeze, so a full transition takes twice
	/// this (0.6 s with the default).
	/// </summary>
	public float tweenDuation = .3f;
	
	/// <summary>
	/// Awake runs before Start, so the button handlers and mStringToNumimage are ready before
	/// Initialization draws the numbers. If no gunshiTest was assigned, it is taken from the object
	/// named "Main Camera2".
	/// </summary>
	void Awake () 
	{
		Init=this;
		if(mGunshiTest==null)
		{
			mGunshiTest=GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
		}
		initialiseMainviewObject();
		
		//管理砖石数字
		mStringToNumimage = GetComponent<StringToNumimage>();
        mGlobalMethod = GetComponent<GlobalMethod>();
        
	}
    void Start()
    {
        Initialization();
        // "date" holds the day of year of the last start; GetInt returns 0 when it was never
        // saved.
        int lastLogin = PlayerPrefs.GetInt("date");
        bool currentlyLoginDate = lastLogin == System.DateTime.Now.DayOfYear;
        if (!currentlyLoginDate)
        {
            int loginDays = PlayerPrefs.GetInt("continuous");
            int day = System.DateTime.Now.DayOfYear - lastLogin;
            // day == 1 covers an ordinary next day; the second test covers the year wrap. Example:
            // last start on day 365 of a non-leap year and today is day 1, so day is -364, but
            // yesterday's DayOfYear is 365, so the streak still grows.
            if (day == 1 || System.DateTime.Now.AddDays(-1).DayOfYear == lastLogin)
            {
                PlayerPrefs.SetInt("continuous", ++loginDays);
            }
            else
            {
                // A gap of more than one day resets the streak to 0.
                PlayerPrefs.SetInt("continuous", 0);
            }
            // The daily window appears only on the first start of a new day, because "date" is
            // updated here.
            PlayerPrefs.SetInt("date", System.DateTime.Now.DayOfYear);
            ShowDayWin();
        }
        // The update notice is shown only when the date already matched, so it never appears
        // together with the daily window on the same start.
        if (currentlyLoginDate && Global.isUpDateNoti)
        {
            GameObject go = Instantiate(NotiGameObject) as GameObject;
            go.transform.parent = contectsTransform;
            go.transform.localPosition = new Vector3(0, 0, -60);
            go.transform.localScale = Vector3.one;
        }
        // Cleared before SetHoldEntitys so the totals come only from the items held now.
        fashionType = new Dictionary<string, int[]>() { };
        SetHoldEntitys();
        // Each coroutine reopens a sub-window after 0.2 s and then clears its flag.
        if (Global.returnCustom) StartCoroutine(ReturnCustom());
        if (Global.returnLevel) StartCoroutine(ReturnLevel());

        // Starts the asynchronous download chain and returns before any bundle arrives.
        SetHaveFashions();
        
        isAddPower = false;
    }

    void Update()
    {
        // Power is redrawn only on change, while the countdown text is copied every frame.
        if (oldPowerNum != Global.CurrentRole.power)
        {
            oldPowerNum = Global.CurrentRole.power;
            PowerStringToNumimage.SetNumToImage(oldPowerNum.ToString());
        }
        CountdownLabel.text = Global.DaoShuShiJian;
    }
	
	/// <summary>
	/// Starts the menu music only if it is not already playing, then draws gold, diamonds, the
	/// number of entries in CompleteChallengeList on the PK display, and power.
	/// </summary>
	private void Initialization()
	{
		if(!AudioController.IsPlaying("31001"))
		{
			AudioController.Play("31001");
		}
		// 显示玩家信息
		string goldStr = Global.CurrentRole == null?"0":Convert.ToString(Global.CurrentRole.money);
		mStringToNumimage.SetNumToImage(goldStr);
		
		string diamondStr = Global.CurrentRole.DiamondNum.ToString();
		DiamondStringToNumimage.SetNumToImage(diamondStr);
		string PkStr = Global.CurrentRole.CompleteChallengeList.Count.ToString();
		DiamondStringToNumimage_PK.SetNumToImage(PkStr);
		if (Global.CurrentRole != null)
        {
            oldPowerNum = Global.CurrentRole.power;
			PowerStringToNumimage.SetNumToImage(oldPowerNum.ToString());
		}
	}
	
	/// <summary>
	/// Ranking chain: OnBtnRanking calls getTenRole, this stores the result and asks for challenge
	/// friends, and getChallengeFriendsRankingCallback then loads the ranking scene asynchronously.
	/// </summary>
	private void getTenRoleRankingCallback(Dictionary<string, Role> mDic)
    {
        Global.TenRoles = mDic;
        myGlobalMethod.getChallengeFriends(getChallengeFriendsRankingCallback);
    }

    private void getChallengeFriendsRankingCallback(Dictionary<int, Role> mDic)
    {
        Global.retrunRoles = mDic;
        Application.LoadLevelAsync("017rankingListInterface");
    }
	
	//关卡模式数据获取
    private void getTenRoleCallback(Dictionary<string, Role> mDic)
    {
        Global.TenRoles = mDic;
        isGetTenRoleList = true;

        myGlobalMethod.getChallengeFriends(getChallengeFriendsCallback);        
    }

    private void getChallengeFriendsCallback(Dictionary<int, Role> mDic)
    {
        Global.retrunRoles = mDic;
        isGetChallengeList = true;
        // Clearing this makes the next challenge click skip the fetch and reuse the cached lists.
        Global.canUpdateChallengeList = false;
        Application.LoadLevel("04challengeView");
    }
	
	//注册主界面按钮触发事件
	private void initialiseMainviewObject(){
		UIEventListener.Get(btnMainViewStart).onClick=onBtnMainviewStart;
		UIEventListener.Get(btnMainviewFashions).onClick=onBtnMainviewShop;
		UIEventListener.Get(btnMainviewScenes).onClick=onBtnMainviewShop;
		UIEventListener.Get(btnMainviewGold).onClick=onBtnMainviewShop;
		UIEventListener.Get(btnMainviewChallenge).onClick = onBtnMainviewChallenge;
		UIEventListener.Get(btnMainSystem).onClick = onBtnMainviewSystem;
		UIEventListener.Get(btnMoney).onClick = OnBtnMoney;
		UIEventListener.Get(btnRanking).onClick = OnBtnRanking;
		UIEventListener.Get(btnAddPower).onClick = OnBtnAddPower;
		UIEventListener.Get(btnAddDiamond).onClick = OnBtnAddDiamond;
		UIEventListener.Get(btnAddGold).onClick = OnBtnAddGold;
		UIEventListener.Get(btnLottery).onClick = OnBtnLottery;
	}
	
	
	/// <summary>
	/// 单击一抽按钮点击事件
	/// </summary>
	/// <param name='go'>
	/// 当前单击的物体
	/// </param>
	public void OnBtnLottery(GameObject go)
	{
        if (isToolView) return;
		isToolView = true ; 
		if( Global.CurrentViewGo!=null ) 
		{
			Destroy( Global.CurrentViewGo ) ; 
		}
		
		ShowView(mainViewToolWindows);
		isAddPower = false;
	}
	
	/// <summary>
	/// 单击购买硬币按钮的点击事件,接入U3D商店
	/// </summary>
	/// <param name='go'>
	/// 当前单击的物体
	/// </param>
	private void OnBtnAddGold(GameObject go)
	{
        mGunshiTest.Order("BuyGold");
	}
	
	/// <summary>
	/// 单击购买钻石按钮的点击事件,接入U3D商店
	/// </summary>
	/// <param name='go'>
	/// 当前单击的物体
	/// </param>
	private void OnBtnAddDiamond(GameObject go)
	{
        if (isToolView) return;
		isToolView = true ; 
		if( Global.CurrentViewGo!=null ) 
		{
			Destroy( Global.CurrentViewGo ) ; 
		}
		
		ShowView(mainViewToolWindows);
	}

	/// <summary>
	/// isAddPower is set after ShowView, yet before the window exists, because the window is
	/// instantiated only when the first tween finishes.
	/// </summary>
	private void OnBtnAddPower(GameObject go)
	{
        if (isToolView) return;
		isToolView = true ; 
		if( Global.CurrentViewGo!=null ) 
		{
			Destroy( Global.CurrentViewGo ) ; 
		}
		ShowView(mainViewToolWindows);
		isAddPower = true ;
	}

	/// <summary>
	/// If Global.TenRoles is empty, the lists are fetched behind a loading indicator; otherwise the
	/// cached lists are reused and the scene loads at once.
	/// </summary>
	private void OnBtnRanking(GameObject go)
	{	
		AudioController.Play("24001");
		if(Global.TenRoles.Count.Equals(0))
		{
            myGlobalMethod.CreateLoading(contectsTransform);
			
            myGlobalMethod.getTenRole(getTenRoleRankingCallback);
		}
		else
		{
			Application.LoadLevelAsync("017rankingListInterface");
		}		
	}

	/// <summary>
	/// Same squeeze transition as ShowView, but for the recharge window; it does not touch
	/// isToolView.
	/// </summary>
	private void OnBtnMoney(GameObject go)
	{
		AudioController.Play("24001");
		TweenScale up = TweenScale.Begin(mainBGPanel, tweenDuation,new Vector3(.01f,1,1));
		up.onFinished += (tween) =>
		{
			GameObject temp = Instantiate(rechargeViewWindows) as GameObject;
			temp.transform.parent = contectsTransform;
			temp.transform.localPosition = new Vector3(0, 0, 1);
			temp.transform.localScale = Vector3.one;

			NGUITools.SetActive(mainviewPanel, false);
			TweenScale.Begin(mainBGPanel, tweenDuation, Vector3.one);
		}; 
	}
	
	// 主界面按钮点击事件
	private void onBtnMainviewStart(GameObject mGameObject){
		AudioController.Play("24001");
		ShowView(mainViewStartWindows);//单机模式子界面
	}
	// 装扮按钮和硬币按钮的点击事件
	private void onBtnMainviewShop(GameObject mGameObject){
		if(mGameObject.name == "Fashions")
		{
			ShowView(mainViewFashionWindows);//装扮模式子界面
		}
		if(mGameObject.name == "Scenes")
		{
			ShowView(mainViewSceneWindows);//场景模式子界面
		}
		
		AudioController.Play("24001");
	}
	
	// 挑战按钮的点击事件
	private void onBtnMainviewChallenge(GameObject mGameObject){
		AudioController.Play("24001");
		bool isLoadLevel = false;
		if ( Global.CurrentRole.completeList.ContainsKey("1") && Global.CurrentRole.completeList["1"]!=null && Global.CurrentRole.completeList["1"].Count > 2)
		{
			isLoadLevel = true;
		}
		// When canUpdateChallengeList is set, both lists are fetched before the challenge scene
		// loads; otherwise the scene loads at once.
		if (Global.canUpdateChallengeList)
        {
            myGlobalMethod.getTenRole(getTenRoleCallback);
			myGlobalMethod.CreateLoading(contectsTransform);
        }
        else
        {
            Application.LoadLevel("04challengeView");
        }
	}
	
	// 系统按钮的点击事件
	private void onBtnMainviewSystem(GameObject mGameObject){
		AudioController.Play("24001");
		Application.LoadLevel("015systemInterface");//系统界面
	}

    //遍历已经拥有的装扮
    void SetHoldEntitys()
    {
        foreach (string value in Global.CurrentRole.HoldEntitys.Values)
        {
            UiFashion fashion = Global.Fashions[value];
            int[] buffs = new int[] { System.Convert.ToInt32(fashion.Gold), System.Convert.ToInt32(fashion.Life), System.Convert.ToInt32(fashion.Slow), System.Convert.ToInt32(fashion.Speed) };
            SetBuffs(fashion.Type, buffs);
        }
    }
    //增加buffs状态，属于同一类只留一个
    public void SetBuffs(string type, int[] buffs)
    {
        if (!fashionType.ContainsKey(type)) fashionType.Add(type, buffs);
        else fashionType[type] = buffs;
        TakeFashion();
    }
    //穿装扮，统计装扮的加成
    void TakeFashion()
    {
        Global.goldBuff = 0;
        Global.lifeBuff = 0;
        Global.slowBuff = 0;
        Global.speedBuff = 0;

        foreach (int[] value in fashionType.Values)
        {
            Global.goldBuff += value[0];
            Global.lifeBuff += value[1];
            Global.slowBuff += value[2];
            Global.speedBuff += value[3];
        }
        // 标记已穿戴的装扮类型
        if (fashionType.ContainsKey("0")) Global.isHat = true;
        if (fashionType.ContainsKey("1")) Global.isTie = true;
        if (fashionType.ContainsKey("2")) Global.isClothes = true;
        if (fashionType.ContainsKey("3")) Global.isShose = true;
    }

    /// <summary>
    /// Instantiated directly, with no tween, so the main panel stays visible behind it.
    /// </summary>
    void ShowDayWin()
    {
        GameObject go = Instantiate(dayViewWindows) as GameObject;
        go.transform.parent = contectsTransform;
        go.transform.localPosition = new Vector3(0, 0, -26);
        go.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The 0.2 s wait comes before the window is requested; the flag is cleared afterwards, so it
    /// runs once per return.
    /// </summary>
    IEnumerator ReturnLevel()
    {
        yield return new WaitForSeconds(.2f);
        ShowView(mainViewStartWindows);
        Global.returnLevel = false;
    }

    IEnumerator ReturnCustom()
    {
        yield return new WaitForSeconds(.2f);
        ShowView(mainViewStartLevelsWindows);
        Global.returnCustom = false;
    }

    /// <summary>
    /// Builds the file URL of the clothes bundle folder from the working directory, a fixed sdcard
    /// path on Android, or persistentDataPath on iOS. It ends with a separator, so a file name can
    /// be appended directly.
    /// </summary>
    string FileLocalPath()
    {
        string Url = "file://" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "Assetbundles" + Path.DirectorySeparatorChar + "clothes" + Path.DirectorySeparatorChar;

        if (Application.platform == RuntimePlatform.Android)
            Url = "file:///mnt/sdcard/Assetbundles/clothes/";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            Url = "file://" + Application.persistentDataPath + "/Assetbundles/clothes/";
        return Url;
    }

    //加载装扮动画
    void LoadAnimationPrefab(string fileName)
    {
        StartCoroutine(loadGO(fileName));
    }
    /// <summary>
    /// Clears the shop dictionary first, so repeated loads do not fail on duplicate keys. It loads
    /// five named animations under keys "0" to "4", then calls Unload(false), which frees the
    /// bundle and keeps the loaded objects.
    /// </summary>
    IEnumerator loadGO(string FileName)
    {
        Global.AnimationPrefabInShop.Clear();
        string filePath = FileLocalPath() + FileName;
        WWW www = new WWW(filePath);
        yield return www;

        GameObject HatAnimagtion = www.assetBundle.Load("HatAnimation") as GameObject;
        GameObject TieAnimagtion = www.assetBundle.Load("TieAnimation") as GameObject;
        GameObject ClothesAnimation = www.assetBundle.Load("ClothesAnimation") as GameObject;
        GameObject ShoseAnimation = www.assetBundle.Load("ShoseAnimation") as GameObject;
        GameObject UmbrellaAnimation = www.assetBundle.Load("UmbrellaAnimation") as GameObject;

        Global.AnimationPrefabInShop.Add("0", HatAnimagtion);
        Global.AnimationPrefabInShop.Add("1", TieAnimagtion);
        Global.AnimationPrefabInShop.Add("2", ClothesAnimation);
        Global.AnimationPrefabInShop.Add("3", ShoseAnimation);
        Global.AnimationPrefabInShop.Add("4", UmbrellaAnimation);

        HatAnimagtion = null;
        TieAnimagtion = null;
        ClothesAnimation = null;
        ShoseAnimation = null;
        UmbrellaAnimation = null;
        www.assetBundle.Unload(false);
        www.Dispose();
        www = null;
    }

    //加载场景中动画
    void SetHaveFashions()
    {
        Dictionary<string, UiFashion> haveFashions = new Dictionary<string, UiFashion>();
        foreach (string value in Global.CurrentRole.HoldEntitys.Values)
        {
            UiFashion fashion = Global.Fashions[value];
            haveFashions.Add(fashion.Type, fashion);
        }
        Global.HaveFashions = haveFashions;
        //动画名称文件
        DownLoadAnimationPrefab(shopAssetBunldName, "clothes/");
    }

    //下载动画资源
    void DownLoadAnimationPrefab(string assetbundlename, string path)
    {
        // LoadSceneAction is passed as the callback that continues the chain.
        DownloadUpdatePanelScript.Init.LoadScene(assetbundlename, path, LoadSceneAction);
    }

    //加载
    void LoadSceneAction()
    {
        LoadAnimationPrefab(shopAssetBunldName);
        DownLoadAnimationInScene("clothes/");
    }

    //下载动画场景中的动画
    void DownLoadAnimationInScene(string path)
    {
        int num = Global.HaveFashions.Count;
        indexScene = 0;
        nameScenes = new string[num];
        typeSenes = new string[num];
        int i = 0;
        foreach (KeyValuePair<string, UiFashion> item in Global.HaveFashions)
        {
            nameScenes[i] = item.Value.AssetBundleName;
            typeSenes[i] = item.Value.Type;
            i++;
        }
        if (num == 0) return;
        DownloadUpdatePanelScript.Init.LoadScene(nameScenes[indexScene], path, DownLoadInScene);
    }

    void DownLoadInScene()
    {
        indexScene++;
        if (indexScene < Global.HaveFashions.Count)
        {
            DownloadUpdatePanelScript.Init.LoadScene(nameScenes[indexScene], "clothes/", DownLoadInScene);
        }
        else
        {
            StartCoroutine(LoadSceneGO(nameScenes));
        }
    }
    /// <summary>
    /// Loads each bundle's main asset one at a time and stores it under the type at the same index
    /// in typeSenes; the dictionary is cleared first.
    /// </summary>
    IEnumerator LoadSceneGO(string[] assetName)
    {
        Global.AnimationPrefabsInScene.Clear();
        for (int i = 0, n = assetName.Length; i < n; i++)
        {
            string filePath = FileLocalPath() + assetName[i];

            WWW www = new WWW(filePath);
            yield return www;

            GameObject go = www.assetBundle.mainAsset as GameObject;
            Global.AnimationPrefabsInScene.Add(typeSenes[i], go);
            go = null;
            www.assetBundle.Unload(false);
            www.Dispose();
            www = null;
        }
    }

    //设置数字砖石换钱显示
    public void SetDiamondNum(string strNum)
    {
        DiamondStringToNumimage.SetNumToImage(strNum);
    }

    public void SetGoldNum(string money)
    {
        mStringToNumimage.SetNumToImage(money);
    }

    /// <summary>
    /// Two-phase transition: the background shrinks to 1% width over tweenDuation, then the window
    /// is created, the main panel is hidden and the background scales back. Only isToolView in the
    /// callers prevents a double open.
    /// </summary>
    void ShowView(GameObject viewGo)
    {
        TweenScale up = TweenScale.Begin(mainBGPanel, tweenDuation, new Vector3(.01f, 1, 1));
        up.onFinished += (tween) =>
        {
            GameObject temp = Instantiate(viewGo) as GameObject;
            temp.transform.parent = contectsTransform;
            temp.transform.localPosition = new Vector3(0, 0, 1);
            temp.transform.localScale = Vector3.one;

            NGUITools.SetActive(mainviewPanel, false);
            TweenScale.Begin(mainBGPanel, tweenDuation, Vector3.one);
        }; 
    }

    /// <summary>
    /// The server is sent the new total, not the increment: with money 100 and GoldNum 50,
    /// config.GoldNum is 150. The config is built before the local money is raised, so the amount
    /// is not added twice. The display updates at once, without waiting for the reply.
    /// </summary>
    public void BuyGoldSucceed(int GoldNum)
    {
        isToolView = false;
        AudioController.Play("24001");
        mGlobalMethod.CreateLoading(transform);
        DemondToGoldConfig config = new DemondToGoldConfig()
        {
            DemondNum = 0,
            GoldNum = Global.CurrentRole.money + GoldNum,
            RoleId = Global.CurrentRole._id,
        };
        mGlobalMethod.DemondToGold(config, BuyGoldCallback);
        Global.CurrentRole.money += GoldNum;
        SetGoldNum(Global.CurrentRole.money.ToString());
    }
    /// <summary>
    /// Replaces CurrentRole only when the returned role has the same owner; in either case the
    /// loading indicator is removed and the sound plays.
    /// </summary>
    void BuyGoldCallback(Role mRole)
    {
        if (mRole.owner.Equals(Global.CurrentRole.owner))
        {
            Global.CurrentRole = mRole;
        }
        mGlobalMethod.DeleteLoading();
        AudioController.Play("24002");
        
    }
}
