/*
 * Connects the game's Unity side to native Android code for payment, app install and screenshot
 * sharing, and writes purchase rewards back to the player's role. Native results arrive as string
 * codes in PayReturn, PaySucceedCallBack and SinaWeiboCallback. From each code they pick a diamond
 * and gold reward or a UI reaction, then either call the server through ConvertHelper or
 * GlobalMethod or notify a scene object found by name. A diamond save is chained into a gold save
 * through the saveGoldNum field. Each accepted server reply replaces Global.CurrentRole before
 * UpdateNum refreshes the shown counts. On iPhone several entry points return at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class gunshiTest : MonoBehaviour{

	public static string AndroidClassName="com.zenlerix.zhangxiaohe.CustomUnityPlayerActivity";
	
	public static string YDMMAPPID="YOUR_MM_APP_ID";
	public static string YDMMAPPKEY="YOUR_MM_APP_KEY";
	
	private GlobalMethod mGlobalMethod;
	
	void Awake(){
		// Kept across scene loads, so the sharing flag, saveGoldNum and the cached transform
		// survive scene changes such as the LoadLevel in PayReturn.
		DontDestroyOnLoad(gameObject);
		// GlobalMethod must sit on the same GameObject, because the testing save, the gold save,
		// CostGift and the loading indicator all go through this reference.
		mGlobalMethod=GetComponent<GlobalMethod>();
	}
	
	void Start(){
		Init();
	}
	
	public void zhifu(string payCode){
		
		if(Application.platform ==RuntimePlatform.IPhonePlayer){
			return;
		}
	}
	
	public void zhifu(int payfree){
		
		if(Application.platform ==RuntimePlatform.IPhonePlayer){
			return;
		}
	}
	
	
	public void install(string apkname){
	
		if(Application.platform ==RuntimePlatform.IPhonePlayer){
			return;
		}
		
		// Gets UnityPlayer.currentActivity and calls its install method with the apk name. jc and
		// jo keep the last references.
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("install",apkname);
	}
	
	AndroidJavaClass jc;
    AndroidJavaObject jo;
	
	private bool isPayOk;
	
	private int newCoin;
	private int newDiamond;
	
	/// <summary>
	/// Adds Global.NewDiamond to the role's diamonds and queues Global.NewGold for the chained gold
	/// save. It clears both globals, then sends a second diamond request with the count read now,
	/// before the first reply has updated the role.
	/// </summary>
	public void FinalSaveBuy(){
		
		SaveDiamond(Global.NewDiamond,Global.NewGold);
		
		Global.NewDiamond=0;
		Global.NewGold=0;
		
		int diamondNum= Global.CurrentRole.DiamondNum;
		
		SaveGoldConfig _config=new SaveGoldConfig{Num=diamondNum,RoleId=Global.CurrentRole._id,starNum=Global.CurrentRole.starNum};
		
		// The reply is ignored. The callback only clears the globals and isPayOk again.
		StartCoroutine(ConvertHelper.Send<SaveGoldConfig,Role>(ExchangeMethod.SaveDiamond,_config,(result)=>{
			Global.NewDiamond=0;
			Global.NewGold=0;
			
			isPayOk=false;
		}));
	}
	
	void Update(){
		if(isPayOk) {
			// Invoked by name after 0.4 seconds. The flag is reset at once, so each time it is set
			// yields one scheduled save.
			Invoke("FinalSaveBuy",0.4f);
			isPayOk=false;
		}
	}
	
	void OnGUI(){
	}
	private int saveGoldNum=0;
	private void SaveDiamond(int diamondNum, int goldNum){
		// Must be set before the diamond request, because saveDiamondCallback reads it after the
		// reply to decide whether to chain a gold save.
		saveGoldNum=goldNum;
		SaveDiamond(diamondNum);
	}

	private void SaveDiamondForTesting(int diamondNum,int goldNum){
		saveGoldNum=goldNum;

		SaveDiamondForTesting(diamondNum);
	}
	
	private void SaveDiamond(int diamondNum){
		
		// Num is the new total, not a delta: a role holding 100 diamonds that buys 45 sends
		// Num=145.
		int num=diamondNum+Global.CurrentRole.DiamondNum;
		
		SaveGoldConfig _config=new SaveGoldConfig{Num=num,RoleId=Global.CurrentRole._id,starNum=Global.CurrentRole.starNum};
		
		SaveDiamond(_config);
	}
	
	public void SaveDiamond(SaveGoldConfig goldConfig){
		
		ConvertHelper convertHelper=new ConvertHelper();
		
		// Each request uses its own ConvertHelper instance and runs SendAlone as a coroutine on
		// this object.
		StartCoroutine(convertHelper.SendAlone<SaveGoldConfig,Role>(ExchangeMethod.SaveDiamond,goldConfig,
			(result)=>{//saveDiamondCallback
			
			saveDiamondCallback(result);
		}));
	}
	
	private void SaveDiamondForTesting(int diamondNum){
		
		int num=diamondNum+Global.CurrentRole.DiamondNum;
		
		SaveGoldConfig _config=new SaveGoldConfig{Num=num,RoleId=Global.CurrentRole._id,starNum=Global.CurrentRole.starNum};
		
		// Builds the same total as SaveDiamond but sends it through GlobalMethod.
		mGlobalMethod.SaveDiamondForTesting(_config,saveDiamondCallback);
	}
	
	private void saveDiamondCallback(Role mRole){
		
		// A null reply stops the chain and leaves saveGoldNum unchanged.
		if (mRole == null) {
			Debug.LogWarning ("mRole is null");
			return;
		}
		
		// Replies for a different owner are dropped, so the current role is replaced only by its
		// own data.
		if (mRole.owner.Equals (Global.CurrentRole.owner)) {
			Global.CurrentRole = mRole;
			
			if(saveGoldNum!=0){
				// Gold is also sent as a total: money 2000 plus saveGoldNum 5000 gives Num=7000.
				// saveGoldNum is cleared before the request, so a later diamond-only save does not
				// add it again.
				SaveGoldConfig _config1=new SaveGoldConfig{Num=Global.CurrentRole.money+saveGoldNum,RoleId=Global.CurrentRole._id};
				
				_config1.starNum=Global.CurrentRole.starNum;
				
				saveGoldNum=0;
				mGlobalMethod.SaveGold(_config1,saveGoldCallback);
			}else{
				UpdateNum();
			}
			
		}
	}
	
	private void saveGoldCallback(Role mRole){
		// Same owner check as the diamond reply, then the display is refreshed.
		if(mRole.owner.Equals(Global.CurrentRole.owner)){
			Global.CurrentRole=mRole;
			UpdateNum();
		}
	}
	
	public void UpdateNum(){
		mainviewUI.Init.SetDiamondNum(Global.CurrentRole.DiamondNum.ToString());
		mainviewUI.Init.SetGoldNum(Global.CurrentRole.money.ToString());
		// The gold number image is updated only when Ui_Manager exists and carries BuyAction. Its
		// StringToNumimage component is then used.
		if(GameObject.Find("Ui_Manager")!=null&&GameObject.Find("Ui_Manager").GetComponent<BuyAction>()!=null){
			GameObject.Find("Ui_Manager").GetComponent<StringToNumimage>().SetNumToImage(Global.CurrentRole.money.ToString());
		}
	}
	private bool sharing=false;
	private Transform mTransform;
	/// <summary>
	/// The sharing flag blocks overlapping shares until SinaWeiboCallback clears it.
	/// </summary>
	public IEnumerator ShareSina(){
		
		if(Application.platform ==RuntimePlatform.IPhonePlayer){
			yield break;
		}
		
		if(sharing) yield break;
		sharing=true;
		
		AndroidJavaClass cls=new AndroidJavaClass("net.sourceforge.simcpux.GameSdk");
		
		string path=Application.persistentDataPath+"/share.png";
		
		// The relative file name lands under persistentDataPath, matching path. The half-second
		// wait gives the capture time to be written before the native share reads it.
		Application.CaptureScreenshot("share.png");
		
		yield return new WaitForSeconds(0.5f);
		
		cls.CallStatic("sinaweiboShare",path);
		
		// The win scoring window is cached the first time it is found. The loading indicator is
		// attached there and removed in SinaWeiboCallback.
		if(mTransform==null&&GameObject.Find("gameStart_001_Win_Scoring(Clone)")!=null){
			mTransform=GameObject.Find("gameStart_001_Win_Scoring(Clone)").transform;
		}
		
		if(mTransform!=null){
			mGlobalMethod.CreateLoading(mTransform);
		}
	
		yield return null;
	}
	
	private IEnumerator cap(){
		CaptureScreenshot();
		yield return null;
	}
	
	private string CaptureScreenshot()
    {
		string path = string.Empty;	
		// Only Android gets a path. Elsewhere the method returns null without capturing.
		if (Application.platform == RuntimePlatform.Android) {
			path = "/mnt/sdcard/Assetbundles/share.png";
		}
		
        //截图保存路径     
        if (string.IsNullOrEmpty(path))
        {
            return null; //保存路径为空，截图不成功
        }
        
        // The full screen is read as RGB24 with no alpha and no mipmaps.
        Texture2D t = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        
        t.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        
        t.Apply();    
          
        byte[] bytes = t.EncodeToPNG();
        
        // The texture is freed once the PNG bytes exist, since only the bytes are written.
        Destroy(t);
        
        //创建Png图片    
        FileStream file = new FileStream(path, FileMode.Create);
        
        file.Write(bytes, 0, bytes.Length);
        
        file.Close();
            
        return path;
    }
	
	
	
	
	
	/*--------------------Init and buy------------------------*/
    //初始化参数
    public void YDMMInit(String appid, String appkey)
    {
		if(Application.platform ==RuntimePlatform.IPhonePlayer){
			return;
		}

        // Reads the static payWrapperMM field of the activity class and calls Unity_Init on it.
        // The using blocks dispose the Java references.
        using (AndroidJavaClass gsActivity = new AndroidJavaClass(AndroidClassName))
        {
            using (AndroidJavaObject uiActivity = gsActivity.GetStatic<AndroidJavaObject>("payWrapperMM"))
            {
                uiActivity.Call("Unity_Init");
            }
        }
    }
    //购买  product_id 商品id
    public void YDMMBuy(string produceId,int num)
    {
		
		if(Application.platform ==RuntimePlatform.IPhonePlayer){
			return;
		}
		
		// An empty product id returns without calling native code.
		if(string.IsNullOrEmpty(produceId)){
			return;
		}
		
        using (AndroidJavaClass gsActivity = new AndroidJavaClass("com.Company.sdkdemo.GameSdk"))
        {
            // The static pay method receives the product id and 1.
            gsActivity.CallStatic("pay",new System.Object[]{produceId, 1});
        }
    }
	
	private void PayReturn(string val){
		
		// "-1" drops the pending gift fashion ids and grants nothing.
		if(val=="-1"){
			Global.GiftFashionId.Clear();
			return;
		}
		
		bool isNew=false;
		// If the first-charge panel is showing, it is hidden. isNew records this, and only the
		// first gift case reloads the main view because of it.
		GameObject newObj=GameObject.Find("mainView_013_shouchong");
		if(newObj!=null){
			NGUITools.SetActive(newObj,false);
			isNew=true;
		}
		
		int diamond=0;
		int gold=0;
		
		List<string> giftInfo =new List<string>();
		
		switch(val){
		case "30000824934006":
			diamond=60;
			gold=5000;
			// The first entry is "roleId|diamond|gold", for example "7|60|5000". Each pending
			// fashion id follows as its own entry.
			string str=Global.CurrentRole._id+"|"+diamond+"|"+gold;
			giftInfo.Add(str);
			foreach(int id in Global.GiftFashionId){
				string sr=id.ToString();
				giftInfo.Add(sr);
			}

			mGlobalMethod.CostGift(giftInfo,delegate(Role role) {

				// The "Gift" preference collects the bought gift codes joined by '-'. The first
				// purchase stores the code alone.
				if(PlayerPrefs.HasKey("Gift")){
					
					string key=PlayerPrefs.GetString("Gift");
					
					key+="-30000824934006";
					
					PlayerPrefs.SetString("Gift",key);
				}else{
					PlayerPrefs.SetString("Gift","30000824934006");
				}
				
				Global.CurrentRole = role;
				
				UpdateNum();
				
				if(isNew){
					
					Application.LoadLevel("03mainView");
					
				}
				
			});
			// The gift cases return here, so they skip the shared tail that clears GiftFashionId
			// and saves diamonds.
			return;
		case"30000824934014":
			diamond=10;
			gold=5000;
			string str1=Global.CurrentRole._id+"|"+diamond+"|"+gold;
			giftInfo.Add(str1);
			foreach(int id in Global.GiftFashionId){
				string sr=id.ToString();
				giftInfo.Add(sr);
			}

			mGlobalMethod.CostGift(giftInfo,delegate(Role role) {
				
				if(PlayerPrefs.HasKey("Gift")){
					
					string key=PlayerPrefs.GetString("Gift");
					
					key+="-30000824934014";
					
					PlayerPrefs.SetString("Gift",key);
				}else{
					PlayerPrefs.SetString("Gift","30000824934014");
				}
				
				Global.CurrentRole = role;
				
				UpdateNum();
				
			});
			return;
		case "30000824934015":
			diamond=80;
			gold=60000;
			string str2=Global.CurrentRole._id+"|"+diamond+"|"+gold;
			giftInfo.Add(str2);
			foreach(int id in Global.GiftFashionId){
				string sr=id.ToString();
				giftInfo.Add(sr);
			}

			mGlobalMethod.CostGift(giftInfo,delegate(Role role) {
				
				if(PlayerPrefs.HasKey("Gift")){
					
					string key=PlayerPrefs.GetString("Gift");
					
					key+="-30000824934015";
					
					PlayerPrefs.SetString("Gift",key);
				}else{
					PlayerPrefs.SetString("Gift","30000824934015");
				}
				
				Global.CurrentRole = role;
				
				UpdateNum();

			});
			return;
		// Diamond-only packs fall to the shared tail with gold 0, so no gold save is chained.
		case "30000824934007":
			diamond=20;
			break;
		case "30000824934008":
			diamond=45;
			break;
		case "30000824934009":
			diamond=110;
			break;
		case "30000824934010":
			diamond=190;
			break;
		case "30000824934011":
			diamond=280;
			break;

		case "30000824934012":
			diamond=420;

			break;
		case "30000824934013":
			
			// If the revive window's script is found, the revive is granted. Otherwise the current
			// diamond count is saved unchanged. diamond stays 0, so the tail saves nothing more.
			gameStart_002_Win_Resurgence winScript = GameObject.Find("gameStart_002_Win_Resurgence(Clone)").GetComponent<gameStart_002_Win_Resurgence>();
			if (winScript != null) {
				winScript.SetResurgence();

			} else {
				SaveGoldConfig _config = new SaveGoldConfig { Num = Global.CurrentRole.DiamondNum, RoleId = Global.CurrentRole._id };
				_config.starNum = Global.CurrentRole.starNum;
				
				mGlobalMethod.SaveDiamond (_config, (role) => {
					Global.CurrentRole = role;
				});
			}
			
			break;
		default:
			diamond=0;
			gold=0;
			break;
		}
		
		// Runs for every case that breaks rather than returns.
		Global.GiftFashionId.Clear();
		
		// Covers unknown codes and the revive code, which grant no diamonds here.
		if(diamond==0){
			return;
		}

		// For example "30000824934008" gives SaveDiamond(45, 0).
		SaveDiamond(diamond,gold);
	}
	
	private void SinaWeiboCallback(string data) {
		
		// "1" hides the share button. Any other value only ends the share.
		if (data == "1") {
			GameObject win=GameObject.Find("007_Btn_Share");
			if(win!=null){
				NGUITools.SetActive(win, false);
			}
		}
		
		// Cleared here so ShareSina can run again.
		sharing=false;

		if (mTransform != null) {
			mGlobalMethod.DeleteLoading();
		}
	}
	
	/// <summary>
	/// Called from Start. It initialises the payWrapper object, separate from the payWrapperMM one.
	/// </summary>
	public void Init(){
		if(Application.platform ==RuntimePlatform.IPhonePlayer){
			return;
		}
		using (AndroidJavaClass gsActivity = new AndroidJavaClass(AndroidClassName))  
        {
            using (AndroidJavaObject uiActivity = gsActivity.GetStatic<AndroidJavaObject>("payWrapper"))
            {
                uiActivity.Call("Unity_Init");
            }
        }
    }
    
    #region buy 商品购买
    /// <summary>
    /// 商品购买
    /// </summary>
    /// <param name="id">商品id</param>
	public void Order(string id)
	{
		// Unlike the other entry points, this does not check for iPhone first.
		using (AndroidJavaClass gsActivity = new AndroidJavaClass(AndroidClassName))
        {
            using (AndroidJavaObject uiActivity = gsActivity.GetStatic<AndroidJavaObject>("payWrapper"))
            {
                uiActivity.Call("Unity_Order", id);
            }
        }

	}

    #endregion

	/// <summary>
	/// 商品购买回调
	/// </summary>
	/// <param name="info">商品类型</param>
	public void PaySucceedCallBack(string info)
	{
		// Each case notifies a scene object found by name. Cases without a null check expect that
		// object to exist.
		switch(info)
		{
		case "10107":      //请求解锁第一件时装,钻石不足弹出充值画面,执行此条指令
			
			// An open Recommend panel takes precedence over the fashion object named by the code.
			if(GameObject.Find("Recommend")!=null){
				GameObject.Find("Recommend").GetComponent<Recommend>().BuyAndEquipSucceed();
			}else{
				GameObject.Find("10107").GetComponent<FashionManager>().BuyFashionSuccess();
			}
			
			
			break;
		case "10207":      //请求解锁第二件时装,钻石不足弹出充值画面,执行此条指令
			if(GameObject.Find("Recommend")!=null){
				GameObject.Find("Recommend").GetComponent<Recommend>().BuyAndEquipSucceed();
			}else{
				GameObject.Find("10207").GetComponent<FashionManager>().BuyFashionSuccess();
			}
			break;      
		case "10307":    //请求解锁第三件时装,钻石不足弹出充值画面,执行此条指令
			if(GameObject.Find("Recommend")!=null){
				GameObject.Find("Recommend").GetComponent<Recommend>().BuyAndEquipSucceed();
			}else{
				GameObject.Find("10307").GetComponent<FashionManager>().BuyFashionSuccess();
			}
			break;
		case "10407":    //请求解锁第四件时装,钻石不足弹出充值画面,执行此条指令
			if(GameObject.Find("Recommend")!=null){
				GameObject.Find("Recommend").GetComponent<Recommend>().BuyAndEquipSucceed();
			}else{
				GameObject.Find("10407").GetComponent<FashionManager>().BuyFashionSuccess();
			}
			break;
		case "10507":    //请求解锁第五件时装,钻石不足弹出充值画面,执行此条指令
			if(GameObject.Find("Recommend")!=null){
				GameObject.Find("Recommend").GetComponent<Recommend>().BuyAndEquipSucceed();
			}else{
				GameObject.Find("10507").GetComponent<FashionManager>().BuyFashionSuccess();
			}
			break;
			case "10":    //能量购买
			// "10", "3" and "6" all end in the same BuyPowerSucceed call on the gold panel.
			GameObject.Find("mainView_008_panel_gold(Clone)").GetComponent<mainView_008_panel_tool>().BuyPowerSucceed();
			break;  
		case "3":    //体力购买（商城里的体力购买）
			GameObject.Find("mainView_008_panel_gold(Clone)").GetComponent<mainView_008_panel_tool>().BuyPowerSucceed();
			break;
		case "6":    //体力购买（商城里的暴走金CD购买）
			GameObject.Find("mainView_008_panel_gold(Clone)").GetComponent<mainView_008_panel_tool>().BuyPowerSucceed();
			break;
		case "Resurgence":    //复活道具,钻石不足弹出充值画面,执行此条指令
			GameObject.Find("gameStart_002_Win_Resurgence(Clone)").GetComponent<gameStart_002_Win_Resurgence>().SetResurgence();
			break;
		case "30000824934006":
		
			GameObject.Find("30000824934006").GetComponent<GiftManager>().BuyGiftSucceed();
			
			UpdateNum();
			break;
		case "30000824934014":
			if(GameObject.Find("30000824934014")!=null){
				GameObject.Find("30000824934014").GetComponent<GiftManager>().BuyGiftSucceed();
			}else{
				// With no gift object, 350000 gold and no diamonds go through FinalSaveBuy. The
				// UpdateNum below shows the values from before the reply, and the save callbacks
				// refresh them again.
				Global.NewDiamond=0;
				Global.NewGold=350000;
				
				FinalSaveBuy();
			}
			UpdateNum();
			break;
		case "30000824934015":
			if(GameObject.Find("mainView_013_shouchong")!=null){
				GameObject.Find("mainView_013_shouchong").GetComponent<mainView_013_shouchong>().BuyGiftSucceed();
				UpdateNum();
			}else{
				GameObject.Find("30000824934015").GetComponent<GiftManager>().BuyGiftSucceed();
			}
			break;
		case "BuyGold":
			// The gold panel adds 150000 gold through mainviewUI.Init, then the counts are
			// refreshed.
			mainviewUI.Init.BuyGoldSucceed(150000);
			
			UpdateNum();
			break;
		}
	}
}
