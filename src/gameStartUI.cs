/*
 * Runs the in-level HUD: Start resets the run values kept in static Global, loads the level scene
 * additively and builds the life icons and control buttons, and Update then redraws the distance
 * and timer readouts each frame. Update also drops the loading overlay once loading ends and polls
 * Global.isOver to open a result, revive or challenge window and send the result to the server
 * through GlobalMethod. These result paths poll every frame, so the _isSave and lastLevel latches
 * let each window open once. Other scripts reach the component through the static Init to add or
 * remove hearts, set gold and show tips.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using AnimationState = Spine.AnimationState;
public class gameStartUI : MonoBehaviour {
    /// <summary>
    /// Holds the most recently awakened instance; it is set in Awake and never cleared here.
    /// </summary>
    public static gameStartUI Init = null;
	[Tooltip("首充界面")]
	public GameObject ShouchongView;
	/// <summary>
	/// SetNewTips always toggles element 7 as well as the requested one, so this array needs at
	/// least eight entries.
	/// </summary>
	public GameObject[] NewTips;
	/// <summary>
	/// completeNoLevel reads elements 0, 1 and 2 for noLevel 2, 5 and 8, so at least three entries
	/// with a SkeletonAnimation are needed.
	/// </summary>
	public GameObject[] Animations;
		/// <summary>
		/// Set by completeNoLevel to the cutscene being played and read again in AnimationEnd to
		/// hide it and unsubscribe.
		/// </summary>
		private SkeletonAnimation LoadingGOSkeletonAnimation;
	/// <summary>
	/// If left unassigned in the inspector, Awake fills it from the scene object named "Main
	/// Camera2".
	/// </summary>
	public gunshiTest mGunshiTest;
	public Transform TeTransform;
	/// <summary>
	/// Copied from DownloadUpdatePanelScript.Init in Awake, so that instance must already be set
	/// when this Awake runs; Start and Update use it only when noLevel is 3 or more.
	/// </summary>
	private DownloadUpdatePanelScript mDownloadUpdatePanelScript;
	public GameObject StopWinPrefabGameObject;
	public GameObject QuitWinPrefabGameObject;
	public GameObject ResurgencePrefabGameObject;
	public GameObject NoCompleteWinPrefabGameObject;
	public GameObject NormalWinPrefabGameObject;
	public GameObject ChallengePrefabGameObject;
	public GameObject FadeCameraGameObject;
	public GameObject StopBtn;
	private GlobalMethod myGlobalMethod;
	/// <summary>
	/// One-shot latch for the end-of-run flow: the first of InstantiateNocompleteWin,
	/// completeNormalGame or completeChallengeGame to run sets it, and every later call returns at
	/// once until SetIsSave clears it.
	/// </summary>
	private bool _isSave;
	private bool _isInst;
	public GameObject IdlePowerGameObject;
	public GameObject DamageGameObject;
	public GameObject ReplyGameObject;
	public GameObject FirstPlayTipGameObject;
	public GameObject HoldHaneGO;
	public GameObject[] warmprompt;
	public GameObject leftJumpBtnGameObject;
	public GameObject rightDodgeBtnGameObject;
	private SkeletonAnimation leftJumpSkeletonAnimation;
	private SkeletonAnimation rightDodgeSkeletonAnimation;
	public GameObject leftDodgeBtnGameObject;
	public GameObject rightJumpBtnGameObject;
	private SkeletonAnimation leftDodgeSkeletonAnimation;
	private SkeletonAnimation rightJumpSkeletonAnimation;
	public Transform panelTransform;
	public Transform winCompleteTransform;
	public GameObject rightTipGameObject;
	public GameObject leftTipGameObject;
	private StringToNumimage mThisGoldStringToNumimage;
	public StringToNumimage mNowMeterStringToNumimage;
	public StringToNumimage mTopMeterStringToNumimage;
	public StringToNumimage mTimeNumStringToNumimage;
	public Transform Panel_Black_Trans;
	public Transform mLifeTransform;
	public GameObject controlGameObject;
	private UISprite mLeftBtnSprite;
	private UISprite mRightBtnSprite;
	/// <summary>
	/// Makes HideControlKeys act only once per run; InitializeDate resets it.
	/// </summary>
	private bool isHideControlKeys;
	/// <summary>
	/// Only set for noLevel below 3; in the other branches it stays null and the loading check
	/// relies on isLevelLoaded instead.
	/// </summary>
	private AsyncOperation mAsyncOperation;
	private bool isLoading;
	private bool isLevelLoaded;
	public UISprite TimeNumUiSprite;
	public UISprite BlueLight;
	private GameObject timeNumGameObject;
	public GameObject FunBtnGo;
	/// <summary>
	/// Passed to iTween as onupdateparams in DamageLife; this class never assigns it.
	/// </summary>
	private float value;
	/// <summary>
	/// Shared by every running heart fade: DamageLife points it at the heart it last removed, and
	/// animationUpdate writes the tweened alpha into it.
	/// </summary>
	private SkeletonAnimation mSkeletonAnimation;
	private GameObject fadingHeart;
	/// <summary>
	/// Needs StringToNumimage and GlobalMethod on this same GameObject; each handler is assigned
	/// with =, so it replaces any handler already on that listener.
	/// </summary>
	void Awake(){
		Init = this;
		// 下载界面
		mDownloadUpdatePanelScript = DownloadUpdatePanelScript.Init;
		mThisGoldStringToNumimage = this.GetComponent<StringToNumimage>();
		myGlobalMethod = this.GetComponent<GlobalMethod>();
		UIEventListener.Get(StopBtn).onClick = BtnStop;
		
		leftJumpSkeletonAnimation = leftJumpBtnGameObject.transform.GetComponent<SkeletonAnimation>();
		rightDodgeSkeletonAnimation = rightDodgeBtnGameObject.transform.GetComponent<SkeletonAnimation>();
		UIEventListener.Get(leftJumpBtnGameObject).onClick = ClickLeftJump;
		UIEventListener.Get(leftJumpBtnGameObject).onPress = PressLeftJump;
		
		UIEventListener.Get(rightDodgeBtnGameObject).onClick = ClickRightDodge;
		UIEventListener.Get(rightDodgeBtnGameObject).onPress = PressRightDodge;
		
		leftDodgeSkeletonAnimation = leftDodgeBtnGameObject.transform.GetComponent<SkeletonAnimation>();
		rightJumpSkeletonAnimation = rightJumpBtnGameObject.transform.GetComponent<SkeletonAnimation>();
		
		UIEventListener.Get(leftDodgeBtnGameObject).onClick = ClickLeftDodge;
		UIEventListener.Get(leftDodgeBtnGameObject).onPress = PressLeftDodge;
		
		UIEventListener.Get(rightJumpBtnGameObject).onClick = ClickRightJump;
		UIEventListener.Get(rightJumpBtnGameObject).onPress = PressRightJump;
		
		// The fun button gets only a press handler, so both press and release reach OnPressFun.
		UIEventListener.Get(FunBtnGo).onPress = OnPressFun;
		
		
		timeNumGameObject = TimeNumUiSprite.gameObject;
		if(mGunshiTest == null)
		{
			mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
		}
	}
	/// <summary>
	/// Plays the sound on both press and release; FunStatus is 1 while held and 2 after release.
	/// </summary>
	private void OnPressFun(GameObject go,bool state)
	{
		AudioController.Play("24001");
		Global.FunStatus = state? 1 : 2;
	}
	/// <summary>
	/// Returns on release, so the sound and tip hiding happen only on press down. The tip is hidden
	/// only while Global.LoadOnce is 0 and the tip exists; both jump buttons clear the left tip and
	/// both dodge buttons clear the right tip, whatever side they sit on.
	/// </summary>
	private void PressRightJump(GameObject go,bool state)
	{
		if(!state)
		{
			return;
		}
		AudioController.Play("24001");
		if(!Global.LoadOnce.Equals(0) || leftTipGameObject == null)
		{        
			return;
		}
        NGUITools.SetActive(leftTipGameObject, false);
	}
	
	private void PressLeftDodge(GameObject go,bool state)
	{
		if(!state)
		{
			return;
		}
		AudioController.Play("24001");
		if(!Global.LoadOnce.Equals(0) || rightTipGameObject == null)
		{        
			return;
		}
        NGUITools.SetActive(rightTipGameObject, false);
	}
	
	private void PressRightDodge(GameObject go,bool state)
	{
		if(!state)
		{
			return;
		}
		AudioController.Play("24001");
		if(!Global.LoadOnce.Equals(0) || rightTipGameObject == null)
		{        
			return;
		}
        NGUITools.SetActive(rightTipGameObject, false);
	}
	
	private void PressLeftJump(GameObject go,bool state)
	{
		if(!state)
		{
			return;
		}
		AudioController.Play("24001");
		if(!Global.LoadOnce.Equals(0) || leftTipGameObject == null)
		{        
			return;
		}
        NGUITools.SetActive(leftTipGameObject, false);
	}
	
	/// <summary>
	/// Repeats the press handler's tip hiding without the sound; since a tap fires both press and
	/// click, the tip is set inactive twice, which has no further effect.
	/// </summary>
	private void ClickRightJump(GameObject go)
	{
		if(!Global.LoadOnce.Equals(0) || leftTipGameObject == null)
		{        
			return;
		}
        NGUITools.SetActive(leftTipGameObject, false);
	}
	
	private void ClickLeftDodge(GameObject go)
	{
		if(!Global.LoadOnce.Equals(0) || rightTipGameObject == null)
		{        
			return;
		}
		NGUITools.SetActive(rightTipGameObject, false);
	}
	
	/// <summary>
	/// Clearing animationName leaves the button's skeleton with no current animation after a Spine
	/// track completes.
	/// </summary>
	private void state_RightDodgeComplete(object sender, Spine.CompleteArgs e){
		    rightDodgeSkeletonAnimation.animationName = null;
	}
	
	private void state_LeftJumpComplete(object sender, Spine.CompleteArgs e){
		    leftJumpSkeletonAnimation.animationName = null;
	}
	
	
	private void state_LeftDodgeComplete(object sender, Spine.CompleteArgs e){
		    leftDodgeSkeletonAnimation.animationName = null;
	}
	
	
	private void state_RightJumpComplete(object sender, Spine.CompleteArgs e){
		rightJumpSkeletonAnimation.animationName = null;
	}
	
	private void ClickRightDodge(GameObject go) 
	{
		if(!Global.LoadOnce.Equals(0) || rightTipGameObject == null)
		{        
			return;
		}
		NGUITools.SetActive(rightTipGameObject, false);
	}

	private void ClickLeftJump(GameObject go) 
	{
		if(!Global.LoadOnce.Equals(0) || leftTipGameObject == null)
		{        
			return;
		}
		NGUITools.SetActive(leftTipGameObject, false);
	}
	public void LoadSceneAction()
	{
	}
	/// <summary>
	/// Set on the first pass through completeNoLevel or completeNormalGame; Update's checks on
	/// noLevel 2, 5 and 8 use it to keep the cutscene from being restarted every frame while isOver
	/// stays 1.
	/// </summary>
	private bool lastLevel;
	/// <summary>
	/// InitializeDate runs first because the later steps and the first Update read the Global
	/// values it resets. noLevel 99 also satisfies the last condition, but the first branch catches
	/// it: that scene is loaded synchronously with no loading overlay, so isLoading stays false.
	/// Levels 1 and 2 load Global.SceneName asynchronously, and levels 3 and up go through the
	/// download panel.
	/// </summary>
	void Start () {
		InitializeDate();
		// 载入小界面
		if(Global.noLevel.Equals(99))
		{
			Application.LoadLevelAdditive("Parkour1.0");
		}else if(Global.noLevel < 3){
		    myGlobalMethod.CreateLoading(winCompleteTransform);
		    isLoading = true;
		    mAsyncOperation = Application.LoadLevelAdditiveAsync(Global.SceneName);
		}else if(Global.noLevel >= 3){
            myGlobalMethod.CreateLoading (winCompleteTransform);
		    isLoading = true;
		    mDownloadUpdatePanelScript.OpenLevel(Global.AssetName,Global.SceneName);
		}

		// The fade camera prefab is placed at the origin of the black panel.
		GameObject mFadeCamera = (GameObject)Instantiate(FadeCameraGameObject);
        mFadeCamera.transform.parent = Panel_Black_Trans;
        mFadeCamera.transform.localPosition = Vector3.zero;
		// 切换音效
		AudioController.Stop("31001");
		AudioController.Play("31002");
		//隐藏/显示控制按键
		InitControlKeys();
		// For noLevel 99 the control root is forced on even when showKeys is false, with all four
		// buttons hidden inside it; the first-play tip is faded to alpha 0 over 0.1 s instead of
		// being deactivated.
		if(Global.noLevel.Equals(99))
		{
			NGUITools.SetActive(controlGameObject, true);
			if(Global.showKeys)
			{
				if(!Global.controlStyle)
				{
					NGUITools.SetActive(leftDodgeBtnGameObject.gameObject, false);
					NGUITools.SetActive(rightJumpBtnGameObject.gameObject, false);
				}else{
					NGUITools.SetActive(rightDodgeBtnGameObject.gameObject, false);
					NGUITools.SetActive(leftJumpBtnGameObject.gameObject, false);
				}
			}else{
				NGUITools.SetActive(leftDodgeBtnGameObject.gameObject, false);
				NGUITools.SetActive(rightJumpBtnGameObject.gameObject, false);
				NGUITools.SetActive(rightDodgeBtnGameObject.gameObject, false);
				NGUITools.SetActive(leftJumpBtnGameObject.gameObject, false);
			}
			TweenAlpha.Begin(FirstPlayTipGameObject, 0.1f, 0);
			NGUITools.SetActive(rightTipGameObject, false);
			NGUITools.SetActive(leftTipGameObject, false);   
		}else{
		    NGUITools.SetActive(FirstPlayTipGameObject, false);
		    NGUITools.SetActive(rightTipGameObject, false);
			NGUITools.SetActive(leftTipGameObject, false);
		}
		// 设置金币数
		mThisGoldStringToNumimage.SetNumToImage(0+"");
		// 设置距离
        mTopMeterStringToNumimage.SetNumToImage(Global.totalDistance.ToString("F0"));
    }


	
	/// <summary>
	/// Home pauses and opens the pause window like BtnStop does, but without BtnStop's isOver
	/// check, so it works even after the run has ended.
	/// </summary>
	void Update () {
        if (Input.GetKeyDown(KeyCode.Home))
        {
            Parkour mParkour = GameObject.Find("Ren").GetComponent<Parkour>();
            mParkour.pause();
            GameObject stopWinGameObject = (GameObject)Instantiate(StopWinPrefabGameObject);
            stopWinGameObject.transform.parent = panelTransform;
            stopWinGameObject.transform.localPosition = new Vector3(0, 0, -60);
            stopWinGameObject.transform.localScale = Vector3.one;
        }
		// "F0" and "F2" round for display: a totalDistance of 12.6 shows 13, and a timer of 87.456
		// shows 87.46.
		mTopMeterStringToNumimage.SetNumToImage(Global.totalDistance.ToString("F0"));
		mTimeNumStringToNumimage.SetNumToImage(Global.timer.ToString("F2"));
		// 判断是否载入完成
		if(Global.noLevel >= 3) 
		{
			isLevelLoaded = mDownloadUpdatePanelScript.GetLoadRate();
		}
		if(isLoading)
		{
			// && binds tighter than ||, so this is (operation finished) or isLevelLoaded; for
			// levels 1 and 2 isLevelLoaded stays false, so only the async operation ends the
			// loading.
			if(mAsyncOperation != null && mAsyncOperation.isDone || isLevelLoaded)
			{
				isLoading = false;
				myGlobalMethod.DeleteLoading();
			}
		}
		// 设置距离
        UpdateNowMeter(Global.distance);
		// 结算状态及结算界面加载
		if(Global.isOver==1)
		{
			switch(Global.gameStyle)
			{
			case 0:
				switch(Global.noLevel)
				{
				case 2:
					if(lastLevel)
					{
						return ;
					}
					completeNoLevel();
					break;
				case 5:
					if(lastLevel)
					{
						return ;
					}
					completeNoLevel();
					break;
                case 8:
                    if (lastLevel)
                    {
                        return;
                    }
                    completeNoLevel();
                    break;
				default:
					completeNormalGame();
					break;
				}
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				completeChallengeGame();
                break;
			}
		}else if(Global.isOver == -1){
			switch(Global.gameStyle)
			{
			case 0:
			InstantiateNocompleteWin();
			break;
			case 1:
			break;
			case 2:
			break;
			case 3:
			    completeChallengeGame();
			    break;
			}
		}
	}
	
	/// <summary>
	/// Opens the revive window under panelTransform at z -60, in front of the HUD; guarded by
	/// _isSave, so it opens once even though Update calls this every frame while isOver is -1.
	/// </summary>
	private void InstantiateNocompleteWin()
	{
		if(_isSave)
		{
			return;
		}
		_isSave = true;
		GameObject resurgencePrefab = (GameObject)Instantiate(ResurgencePrefabGameObject);
		resurgencePrefab.transform.parent = panelTransform;
		resurgencePrefab.transform.localPosition = new Vector3(0,0,-60);
		resurgencePrefab.transform.localScale = Vector3.one;
	}
    /// <summary>
    /// Clearing the latch lets the next isOver change open a result or revive window again.
    /// </summary>
    public void SetIsSave(bool state)
    {
        _isSave = state;
    }
	/// <summary>
	/// The click sound always plays, but pausing happens only while isOver is 0, meaning the run
	/// has not ended.
	/// </summary>
	private void BtnStop(GameObject stopBtn)
	{
		AudioController.Play("24001");
		if(!Global.isOver.Equals(0))
		{
			return;
		}
		Parkour mParkour = GameObject.Find("Ren").GetComponent<Parkour>();
		mParkour.pause();
		GameObject stopWinGameObject = (GameObject)Instantiate(StopWinPrefabGameObject);
		stopWinGameObject.transform.parent = panelTransform;
		stopWinGameObject.transform.localPosition = new Vector3(0, 0, -60);
		stopWinGameObject.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// When noLevel is 99 and the stored "firstloading" value is 0, it becomes 1 and
	/// Global.LoadOnce becomes 1, which stops the button handlers from hiding tips after that. The
	/// role's money gets this run's gold plus RewardGold locally before any save. Regular levels
	/// send it with the achievement report, and level 99 saves only gold and stars.
	/// </summary>
	private void completeNormalGame()
	{
		if(_isSave)
		{
			return;
		}
		_isSave = true;
		if(Global.noLevel.Equals(99) && PlayerPrefs.HasKey("firstloading"))
		{
			int firstInt = PlayerPrefs.GetInt("firstloading");
			if(firstInt.Equals(0))
			{
				PlayerPrefs.SetInt("firstloading",1);
				Global.LoadOnce = 1;
			}
		}
		GameObject normalwinPrefab = (GameObject)Instantiate(NormalWinPrefabGameObject);
        normalwinPrefab.transform.parent = winCompleteTransform;
        normalwinPrefab.transform.localPosition = Vector3.zero;
        normalwinPrefab.transform.localScale = Vector3.one;
		Global.CurrentRole.money += Global.playingGlod + Global.RewardGold;
		if(!Global.noLevel.Equals(99))
		{
			StartCoroutine(SendAchievement());
		}else{
			SaveGoldConfig mSaveGoldConfig = new SaveGoldConfig();
			mSaveGoldConfig.Num = Global.CurrentRole.money;
			mSaveGoldConfig.RoleId = Global.CurrentRole._id;
            mSaveGoldConfig.starNum = Global.CurrentRole.starNum;
			myGlobalMethod.SaveGold(mSaveGoldConfig, saveGoldBackBtnCallback);
		}
		lastLevel = true;
	}

	/// <summary>
	/// The server's Role replaces the local one only when the owner matches.
	/// </summary>
	private void saveGoldBackBtnCallback(Role mRole)
	{
		if(mRole.owner == Global.CurrentRole.owner)
		{
			Global.CurrentRole = mRole;
		}
	}
	//noLevel级发成就
	private IEnumerator SendAchievement()
	{
		if(Global.starNum.Equals(3))
		{
			Global.CurrentRole.perfectPass++;
		}
		string mStarNum = string.Empty;
		if(Global.CurrentRole.perfectPass>=1 && Global.CurrentRole.perfectPass < 5)
		{
			mStarNum = "1";
		}else if(Global.CurrentRole.perfectPass >= 5 && Global.CurrentRole.perfectPass < 10)
		{
			mStarNum = "5";
		}else if(Global.CurrentRole.perfectPass >= 10 && Global.CurrentRole.perfectPass < 18)
		{
			mStarNum = "10";
		}else if(Global.CurrentRole.perfectPass >= 18)
		{
			mStarNum = "18";
		}else{
			mStarNum = "0";
		}
		string mMoney = string.Empty;
		if(Global.CurrentRole.money >= 50 && Global.CurrentRole.money < 100)
		{
			mMoney = "50";
		}else if(Global.CurrentRole.money >= 100 && Global.CurrentRole.money < 500)
		{
			mMoney = "100";
		}else if(Global.CurrentRole.money >= 500 && Global.CurrentRole.money < 1000)
		{
			mMoney = "500";
		}else if(Global.CurrentRole.money >= 1000 && Global.CurrentRole.money < 2000)
		{
			mMoney = "1000";
		}else if(Global.CurrentRole.money >= 2000 && Global.CurrentRole.money < 5000)
		{
			mMoney = "2000";
		}else if(Global.CurrentRole.money >= 5000)
		{
			mMoney = "5000";
		}else{
			mMoney = "0";
		}
		
		string mAction = string.Empty;
		if(Convert.ToInt32(Global.CurrentRole.maxAction) >= 20 && Convert.ToInt32(Global.CurrentRole.maxAction) < 50)
		{
			mAction = "20";
		}else if(Convert.ToInt32(Global.CurrentRole.maxAction) >= 50 && Convert.ToInt32(Global.CurrentRole.maxAction) < 100)
		{
			mAction = "50";
		}else if(Convert.ToInt32(Global.CurrentRole.maxAction) >= 100)
		{
			mAction = "100";
		}else{
			mAction = "0";
		}
		// Makes sure the current world has a list and that it contains noLevel; a key stored with
		// a null value is replaced by a new list that already holds noLevel.
		if(!Global.CurrentRole.completeList.ContainsKey(Global.levels.ToString()))
		{
			List<int> mList = new List<int>();
			Global.CurrentRole.completeList.Add(Global.levels.ToString(),mList);
		}
		
		if(Global.CurrentRole.completeList[Global.levels.ToString()] == null)
		{
			List<int> mList = new List<int>();
			mList.Add(Global.noLevel);
			Global.CurrentRole.completeList[Global.levels.ToString()] = mList;
		}
		if(!Global.CurrentRole.completeList[Global.levels.ToString()].Contains(Global.noLevel))
		{
			Global.CurrentRole.completeList[Global.levels.ToString()].Add(Global.noLevel);
		}

		// Completing all three tracked levels of a world sends number 1, otherwise 0; for worlds
		// above 3 the id is built from the world number, so world 4 gives "11406" and _id4
		// "114061" or "114060".
		string completeId = string.Empty;
		string completeNum = string.Empty;
		if(Global.levels.Equals(1))
		{
		    if(Global.CurrentRole.completeList["1"].Count==3)
		    {
				completeId = "11106";
				completeNum = "1";
		    }else{
				completeId = "11106";
				completeNum = "0";
		    }
		}else if(Global.levels.Equals(2))
		{
		    if(Global.CurrentRole.completeList["2"] != null && Global.CurrentRole.completeList["2"].Count==3)
		    {
				completeId = "11206";
				completeNum = "1";
		    }else{
				completeId = "11206";
				completeNum = "0";
		    }
		}else if(Global.levels.Equals(3))
		{
		    if(Global.CurrentRole.completeList["3"] == null)
			{
				Global.CurrentRole.completeList["3"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["3"] != null && Global.CurrentRole.completeList["3"].Count==3)
		    {
				completeId = "11306";
				completeNum = "1";
		    }else{
				completeId = "11306";
				completeNum = "0";
		    }
		}
		else{
			string temp = Global.levels.ToString();
			if(Global.CurrentRole.completeList[temp] == null)
			{
				Global.CurrentRole.completeList[temp] = new List<int> ();			
			}
			if(Global.CurrentRole.completeList[temp]!= null && Global.CurrentRole.completeList[temp].Count == 3){
				completeId = "11"+temp+"06"; 
				completeNum = "1";
			}else{
				completeId = "11"+temp+"06";
				completeNum = "0";
			}
		}
		// Keeps the best star count per customId: an existing entry is only raised, never lowered.
		if(!string.IsNullOrEmpty(Global.customId))
		{
			if(Global.CurrentRole.starNum.ContainsKey(Global.customId))
			{
			    int num = Global.CurrentRole.starNum[Global.customId];
			    if(num < Global.starNum)
			    {
				    Global.CurrentRole.starNum[Global.customId] = Global.starNum;
			    }
			}else{
				Global.CurrentRole.starNum.Add(Global.customId,Global.starNum);
			}
		}
		FinshCostomConfig mFinshCostomConfig = new FinshCostomConfig();
		mFinshCostomConfig.RoleId = Global.CurrentRole._id;
		mFinshCostomConfig._id = "13304"+ mStarNum;
		mFinshCostomConfig.AchievementId = "13304";
		mFinshCostomConfig.Number = Convert.ToInt32(mStarNum);
		mFinshCostomConfig._id2 = "12104"+ mMoney;
		mFinshCostomConfig.AchievementId2 = "12104";
		mFinshCostomConfig.Number2 = Convert.ToInt32(mMoney);
		mFinshCostomConfig._id3 = "13101"+ mAction;
		mFinshCostomConfig.AchievementId3 = "13101";
		mFinshCostomConfig.Number3 = Convert.ToSingle(mAction);
		mFinshCostomConfig._id4 = completeId+completeNum;
		mFinshCostomConfig.AchievementId4 = completeId;
		mFinshCostomConfig.Number4 = Convert.ToSingle(completeNum);
		mFinshCostomConfig.completeList = Global.CurrentRole.completeList;
		mFinshCostomConfig.Num = Global.CurrentRole.money;
		mFinshCostomConfig.starNum = Global.CurrentRole.starNum;
		myGlobalMethod.SaveFinshCostomConfig(mFinshCostomConfig,SaveFinshCostomConfigCallback);
		yield return null;
	}
	
	/// <summary>
	/// Takes the server's Role without an owner check and counts one finished save in
	/// WinScoringNum.
	/// </summary>
	private void SaveFinshCostomConfigCallback(Role mRole)
	{
		Global.CurrentRole = mRole;
		Global.WinScoringNum++;
	}
	
	
	
	/// <summary>
	/// Opens the challenge result once at z -50. The rounded distance goes into BeginScore when the
	/// current role started the challenge and into EndScore otherwise. Convert.ToInt32 rounds
	/// halves to even, so 12.5 gives 12 and 13.5 gives 14.
	/// </summary>
	private void completeChallengeGame()
	{
		if(_isSave)
		{
			return;
		}
		_isSave = true;
		GameObject challengePrefab = (GameObject)Instantiate(ChallengePrefabGameObject);
		challengePrefab.transform.parent = winCompleteTransform;
		challengePrefab.transform.localPosition = new Vector3(0,0,-50);
		challengePrefab.transform.localScale = Vector3.one;
		if(Global.beginChallenge.BeginId.Equals(Global.CurrentRole._id))
		{
			Global.beginChallenge.BeginScore = Convert.ToInt32(Global.distance);
		}else{
			Global.beginChallenge.EndScore = Convert.ToInt32(Global.distance);
		}
		myGlobalMethod.ChallengeResult(Global.beginChallenge,ChallengeResultCallback);
	}

	/// <summary>
	/// After the challenge result, only this run's gold is added (not RewardGold) and then saved.
	/// </summary>
	private void ChallengeResultCallback(Role mRole)
	{
		if(Global.CurrentRole.owner.Equals(mRole.owner))
		{
			Global.CurrentRole = mRole;
			Global.CurrentRole.money += Global.playingGlod;
			SaveGoldConfig mSaveGoldConfig = new SaveGoldConfig();
			mSaveGoldConfig.Num = Global.CurrentRole.money;
			mSaveGoldConfig.RoleId = Global.CurrentRole._id;
            mSaveGoldConfig.starNum = Global.CurrentRole.starNum;
			myGlobalMethod.SaveGold(mSaveGoldConfig,saveGoldCallback);
		}
	}

	/// <summary>
	/// WinScoringNum counts the save even when the returned Role belongs to someone else.
	/// </summary>
	private void saveGoldCallback(Role mRole)
	{
		if(mRole.owner.Equals(Global.CurrentRole.owner))
		{
			Global.CurrentRole = mRole;
		}
		Global.WinScoringNum++;
	}
	/// <summary>
	/// Adds noLevel to the world's completion list; for worlds 1 to 11, holding six levels sends
	/// achievement "11N061" (world 10 gives "120061", world 11 "121061"), otherwise WinScoringNum
	/// goes up directly. The list is then saved, and that callback adds one more to WinScoringNum.
	/// </summary>
	private void passGame()
	{
		if(!Global.CurrentRole.completeList.ContainsKey(Global.levels.ToString()))
		{
			List<int> mList = new List<int>();
			Global.CurrentRole.completeList.Add(Global.levels.ToString(),mList);
		}
		if(!Global.CurrentRole.completeList[Global.levels.ToString()].Contains(Global.noLevel))
		{
			Global.CurrentRole.completeList[Global.levels.ToString()].Add(Global.noLevel);
		}
		if(Global.levels.Equals(1))
		{
		    if(Global.CurrentRole.completeList["1"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("111061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(2))
		{
		    if(Global.CurrentRole.completeList["2"] != null && Global.CurrentRole.completeList["2"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("112061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(3))
		{
		    if(Global.CurrentRole.completeList["3"] == null)
			{
				Global.CurrentRole.completeList["3"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["3"] != null && Global.CurrentRole.completeList["3"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("113061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(4))
		{
		    if(Global.CurrentRole.completeList["4"] == null)
			{
				Global.CurrentRole.completeList["4"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["4"] != null && Global.CurrentRole.completeList["4"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("114061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(5))
		{
		    if(Global.CurrentRole.completeList["5"] == null)
			{
				Global.CurrentRole.completeList["5"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["5"] != null && Global.CurrentRole.completeList["5"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("115061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(6))
		{
		    if(Global.CurrentRole.completeList["6"] == null)
			{
				Global.CurrentRole.completeList["6"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["6"] != null && Global.CurrentRole.completeList["6"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("116061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(7))
		{
		    if(Global.CurrentRole.completeList["7"] == null)
			{
				Global.CurrentRole.completeList["7"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["7"] != null && Global.CurrentRole.completeList["7"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("117061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(8))
		{
		    if(Global.CurrentRole.completeList["8"] == null)
			{
				Global.CurrentRole.completeList["8"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["8"] != null && Global.CurrentRole.completeList["8"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("118061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(9))
		{
		    if(Global.CurrentRole.completeList["9"] == null)
			{
				Global.CurrentRole.completeList["9"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["9"] != null && Global.CurrentRole.completeList["9"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("119061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(10))
		{
		    if(Global.CurrentRole.completeList["10"] == null)
			{
				Global.CurrentRole.completeList["10"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["10"] != null && Global.CurrentRole.completeList["10"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("120061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}else if(Global.levels.Equals(11))
		{
		    if(Global.CurrentRole.completeList["11"] == null)
			{
				Global.CurrentRole.completeList["11"]=new List<int>();
			}
			
		    if(Global.CurrentRole.completeList["11"] != null && Global.CurrentRole.completeList["11"].Count==6)
		    {
			    myGlobalMethod.passAchievementConfig("121061",1);
		    }else{
				Global.WinScoringNum++;
		    }
		}
		SaveCompleteListConfig mSaveCompleteListConfig = new SaveCompleteListConfig();
		mSaveCompleteListConfig.completeList = Global.CurrentRole.completeList;
		mSaveCompleteListConfig.RoleId = Global.CurrentRole._id;
		myGlobalMethod.SaveCompleteList(mSaveCompleteListConfig,SaveCompleteListCallback);
	}
	
	private void SaveCompleteListCallback(Role mRole)
	{
		Global.WinScoringNum++;
	}
	
	/// <summary>
	/// Only called for noLevel 2, 5 or 8, so LoadingGOSkeletonAnimation is always set before being
	/// shown. AnimationEnd is subscribed to the Spine state's Complete event, and
	/// completeNormalGame runs when the cutscene ends.
	/// </summary>
	private void completeNoLevel()
	{
		lastLevel = true;
		switch (Global.noLevel)
        {
			case 2:
				AudioController.Play("21006");
				LoadingGOSkeletonAnimation = Animations[0].GetComponent<SkeletonAnimation>();
				break;
			case 5:
			    LoadingGOSkeletonAnimation = Animations[1].GetComponent<SkeletonAnimation>();
				break;
            case 8:
			    AudioController.Play("V3.2");
                LoadingGOSkeletonAnimation = Animations[2].GetComponent<SkeletonAnimation>();
			    break;
		}
		NGUITools.SetActive(LoadingGOSkeletonAnimation.gameObject, true);
        LoadingGOSkeletonAnimation.state.Complete += AnimationEnd;
	}
	
	/// <summary>
	/// Does nothing once power is 0 or less. Each pass takes the highest-named heart, so with
	/// hearts 0_life to 2_life the first removal picks 2_life. It is moved out of the container at
	/// once so the next pass sees a smaller childCount. A one-second iTween fades it from alpha 1
	/// to 0, and animationComplete destroys it. The container must hold at least i hearts named by
	/// index.
	/// </summary>
	public void DamageLife(int i)
	{
		if(Global.power <= 0)
		{
			return ;
		}
		Transform lifeContainer = GameObject.Find("006_Image_heart").transform;
		UIGrid ugrid=lifeContainer.GetComponent<UIGrid>();
		for(int ii=0;ii<i;ii++)
		{
			fadingHeart=lifeContainer.FindChild((lifeContainer.childCount-1)+"_life").gameObject;
			// 渐隐的生命图标立即移出容器，使容器子物体数与power一致
			fadingHeart.transform.parent=lifeContainer.parent;
			mSkeletonAnimation=fadingHeart.GetComponent<SkeletonAnimation>();
			iTween.ValueTo(gameObject,iTween.Hash("from", 1,"to", 0,"time", 1f,"onupdate","animationUpdate","onupdatetarget", gameObject,"onupdateparams",value,"oncomplete","animationComplete","oncompletetarget",gameObject,"oncompleteparams",fadingHeart));
			Global.power--;
		}
		ugrid.repositionNow=true;
	}
	/// <summary>
	/// Called by name from iTween on each tween update with the current alpha.
	/// </summary>
	private void animationUpdate(float value)
	{
		mSkeletonAnimation.skeleton.a = value;
	}
	private void animationComplete(GameObject heart)
	{
		Destroy(heart);
	}
	/// <summary>
	/// Each new heart is named by the current child count to match DamageLife's lookup, and each
	/// gets the full count i rather than its own index. The while loop then adds or destroys icons
	/// at the end until the container's child count equals Global.power.
	/// </summary>
	public void ReplyLife(int i)
	{
		Transform lifeContainer = GameObject.Find("006_Image_heart").transform;
		UIGrid ugrid=lifeContainer.GetComponent<UIGrid>();
		for(int ii=0;ii<i;ii++)
		{
			GameObject replyPower=(GameObject)Instantiate(ReplyGameObject);
			replyPower.GetComponent<ReplyPower>().i=i;
			replyPower.name=lifeContainer.childCount+"_life";
			replyPower.transform.parent=lifeContainer;
			replyPower.transform.localPosition=Vector3.zero;
			replyPower.transform.localScale=Vector3.one;
			Global.power++;
		}
		while(lifeContainer.childCount!=Global.power)
		{
			if(lifeContainer.childCount>Global.power)
			{
				Destroy(lifeContainer.GetChild(lifeContainer.childCount-1).gameObject);
			}else if(lifeContainer.childCount<Global.power){
				GameObject replyPower=(GameObject)Instantiate(ReplyGameObject);
				replyPower.GetComponent<ReplyPower>().i=i;
				replyPower.name=lifeContainer.childCount+"_life";
				replyPower.transform.parent=lifeContainer;
				replyPower.transform.localPosition=Vector3.zero;
				replyPower.transform.localScale=Vector3.one;
			}
		}
		ugrid.repositionNow=true;
	}
	/// <summary>
	/// Replaces playingGlod with the given total instead of adding to it, and redraws the gold
	/// readout.
	/// </summary>
	public void AddPlayingGold(int mGoldNum)
	{
		Global.playingGlod = mGoldNum;
		mThisGoldStringToNumimage.SetNumToImage(Global.playingGlod.ToString());
	}
	/// <summary>
	/// The argument is ignored; the readout always shows Global.distance rounded to whole units.
	/// </summary>
	public void UpdateNowMeter(float nowMeter)
	{
		mNowMeterStringToNumimage.SetNumToImage(Global.distance.ToString("F0"));
	}
	
	#region 初始化数值
	/// <summary>
	/// Non-challenge runs start with 3 lives plus lifeBuff, minus the Life of owned fashion "4":
	/// lifeBuff 2 with a fashion Life of 1 gives 4. Challenge runs (gameStyle 3) start with 1 plus
	/// lifeBuff. The timer starts at 88.
	/// </summary>
	private void InitializeDate()
	{
		Global.timer = 88;
		int lifeBuff = Global.lifeBuff;
		if(!Global.gameStyle.Equals(3))
		{
			if(Global.HaveFashions.ContainsKey("4"))
			{
		        int life = Convert.ToInt32(Global.HaveFashions["4"].Life);
				lifeBuff = Global.lifeBuff - life;
				Debug.Log("life: " +life);
			}

			Global.power = 3 + lifeBuff;
		}else{
			Global.power = 1 + lifeBuff;
		}
		Global.isOver = 0;
		Global.playingGlod = 0;
		Global.distance = 0;
		lastLevel = false;
		isHideControlKeys = false;
		UIGrid mLife=mLifeTransform.GetComponent<UIGrid>();
		if(mLifeTransform!=null){
			StartCoroutine(InitializeHeart(mLife));
		}
		mLife.repositionNow=true;
	}
	
	/// <summary>
	/// Spawns one heart every 0.2 s, named 0_life, 1_life and so on as DamageLife expects. The loop
	/// rereads Global.power on each pass, so changes made while it runs alter how many hearts
	/// appear.
	/// </summary>
	private IEnumerator InitializeHeart(UIGrid mLifeUiGrid)
	{
		for(int i = 0; i < Global.power; i++)
		{
			if(IdlePowerGameObject == null)
			{
				continue;
			}
			GameObject mObj = (GameObject)Instantiate(IdlePowerGameObject);
			mObj.name = i + "_life";
			mObj.transform.parent = mLifeTransform;
			mObj.transform.localPosition = Vector3.zero;
			mObj.transform.localScale = Vector3.one;
			yield return new WaitForSeconds(0.2f);
		}
		mLifeUiGrid.repositionNow = true;
	}
	/// <summary>
	/// controlStyle false leaves the left jump and right dodge buttons, and true leaves the left
	/// dodge and right jump buttons; when showKeys is false only the root is hidden.
	/// </summary>
	private void InitControlKeys()
	{
		NGUITools.SetActive(controlGameObject, Global.showKeys);
		if(Global.showKeys)
		{
			if(!Global.controlStyle)
			{
				NGUITools.SetActive(leftDodgeBtnGameObject.gameObject, false);
				NGUITools.SetActive(rightJumpBtnGameObject.gameObject, false);
			}else{
				NGUITools.SetActive(rightDodgeBtnGameObject.gameObject, false);
				NGUITools.SetActive(leftJumpBtnGameObject.gameObject, false);
			}
		}
	}
	private void HideControlKeys()
	{
		if(isHideControlKeys)
		{
			return;
		}
		NGUITools.SetActive(leftDodgeBtnGameObject.gameObject, false);
		NGUITools.SetActive(rightJumpBtnGameObject.gameObject, false);
		NGUITools.SetActive(rightDodgeBtnGameObject.gameObject, false);
		NGUITools.SetActive(leftJumpBtnGameObject.gameObject, false);
		isHideControlKeys = true;
	}
	
	/// <summary>
	/// Score deltas come from both roles' rankings, computed once from each side. A win adds my
	/// WinScore and the opponent's LoseScore, and a loss the reverse. Both totals are then saved
	/// separately.
	/// </summary>
	private void SetScore(string myRoleId,string challengeRoleid,bool win)
	{
		int myRankings = Global.returnRoleRanking(myRoleId);
		int challengeRankings = Global.returnRoleRanking(challengeRoleid);
		Role mChallengeRole = Global.returnRole(challengeRoleid);
		Scores myScore = new Scores();
		Scores challengeScore = new Scores();
		myScore = Global.returnScore(myRankings,challengeRankings);
		challengeScore = Global.returnScore(challengeRankings,myRankings);
		if(win)
		{
			Global.CurrentRole.Score += myScore.WinScore;
			mChallengeRole.Score += challengeScore.LoseScore;
		}else{
			Global.CurrentRole.Score += myScore.LoseScore;
			mChallengeRole.Score+= challengeScore.WinScore;
		}
		SaveGoldConfig myConfig = new SaveGoldConfig();
		myConfig.Num = Global.CurrentRole.Score;
		myConfig.RoleId = Global.CurrentRole._id;
        myConfig.starNum = Global.CurrentRole.starNum;
		myGlobalMethod.SaveScore(myConfig,saveMyScoreCallback);
		SaveGoldConfig challengeConfig = new SaveGoldConfig();
		challengeConfig.Num = mChallengeRole.Score;
		challengeConfig.RoleId = challengeRoleid;
        challengeConfig.starNum = mChallengeRole.starNum;
		myGlobalMethod.SaveScore(challengeConfig,saveChallengeScoreCallback);
	}
	
	private void saveMyScoreCallback(Role mRole)
	{
		if(mRole.owner.Equals(Global.CurrentRole.owner))
		{
			Global.CurrentRole = mRole;
		}
	}

	private void saveChallengeScoreCallback(Role mRole)
	{

	}
    /// <summary>
    /// mNum is used directly as the sprite name; exactly "+1" picks the blue light and any other
    /// value the red one.
    /// </summary>
    public void SetTimeNum(string mNum)
    {
		TimeNumUiSprite.spriteName=mNum;
		BlueLight.spriteName = mNum.Equals("+1") ? "BlueLight" : "RedLight";
		NGUITools.SetActive(timeNumGameObject, true);
		NGUITools.SetActive(BlueLight.gameObject, true);
	}
	/// <summary>
	/// Unsubscribes before anything else so a looping or replayed cutscene cannot start
	/// completeNormalGame again; that call is also guarded by _isSave.
	/// </summary>
	private void AnimationEnd(object sender, Spine.CompleteArgs e)
    {
        LoadingGOSkeletonAnimation.state.Complete -= AnimationEnd;
		NGUITools.SetActive(LoadingGOSkeletonAnimation.gameObject, false);
        completeNormalGame();
    }
	public void SetNewTips(int index, bool state)
	{
		NGUITools.SetActive(NewTips[index], state);
		NGUITools.SetActive(NewTips[7], state);
	}
	/// <summary>
	/// The fun button takes the place of whichever dodge button InitControlKeys left visible for
	/// the current controlStyle, and hiding it brings that dodge button back.
	/// </summary>
	public void ShowFunBtn(bool state)
	{
		NGUITools.SetActive(FunBtnGo, state);
		if(state)
		{
			if(Global.controlStyle)
			{
				NGUITools.SetActive(leftDodgeBtnGameObject.gameObject,false);
			}else{
				NGUITools.SetActive(rightDodgeBtnGameObject.gameObject, false);
			}
		}else{
			if(Global.controlStyle)
			{
				NGUITools.SetActive(leftDodgeBtnGameObject.gameObject,true);
			}else{
				NGUITools.SetActive(rightDodgeBtnGameObject.gameObject, true);
			}
		}
	}
	
	public void ShowShouchong()
	{
		NGUITools.SetActive(ShouchongView,true);
	}
	
	#endregion
}
