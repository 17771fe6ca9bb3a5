/*
 * Drives the startup loading screen. Awake seeds PlayerPrefs flags, and Start launches GetNoti,
 * which downloads the section XML and lets ReadServerXML fill the shared Global tables from it.
 * When the XML lists atlas bundles, LoadSceneAction fetches them one after another through
 * DownloadUpdatePanelScript, and LoadAtlas then reads their UIAtlas objects; either way the chain
 * ends in createCountAuto. Its callback either loads the stored role, which is checked and handed
 * to CompareChallengeList before a scene change, or shows the name input so onClickBtnYes and
 * createRoleCallback can create a role. Off iOS, GetNoti also fetches notice text and sets
 * Global.isUpDateNoti.
 */
using System; 
using System.Collections; 
using System.Collections.Generic; 
using System.Linq;

using System.IO;
using UnityEngine;

public class loadingUI : MonoBehaviour {
    private gunshiTest mGunshiTest;
    private int sectionState;
    private string sectionName;
    private string mmStr = "30";
    private int mmScore = 2000;
    private int mScore = 600000;
    private DownloadUpdatePanelScript mDownloadUpdatePanelScript;
    private string newData;
    public Transform TargeTransform;
    public TextAsset CustomTextAsset;
    public GameObject inputObj;
    public UIInput nameInput;
    public GameObject btnYes;
    public GameObject randomBtn;
    public GlobalMethod MyGlobalMethod;
    string account;
    private float mTimer;
    private GlobalMethod mGlobalMethod;
    private int challengeCount;
    private static Action<string> er;
    private List<ChallengeOp> noChallengeOps = new List<ChallengeOp>();

    /// <summary>
    /// Reads persisted flags before Start runs. Global.LoadOnce becomes 1 only when the stored
    /// firstloading value is exactly 1; a missing key or any other value gives 0, and a missing key
    /// is also written back as 0. account stays an empty string until SaveAccountToText has stored
    /// a name on an earlier run.
    /// </summary>
    private void Awake()
    {
        // Both components come from the object named Main Camera2; if it is absent, Find returns
        // null and these lines throw.
        mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
        MyGlobalMethod = GameObject.Find("Main Camera2").GetComponent<GlobalMethod>();
        account = !PlayerPrefs.HasKey("account")?string.Empty:PlayerPrefs.GetString("account");
        if (!PlayerPrefs.HasKey("firstloading"))
        {
            Global.LoadOnce = 0;
            PlayerPrefs.SetInt("firstloading",0);
        }
        else
        {
            Global.LoadOnce = PlayerPrefs.GetInt("firstloading").Equals(1) ? 1 : 0;
        }
        // The continuous and firstClickShopBtn keys are seeded only when missing, with 0 and 1;
        // firstClickShopBtn is then copied into Global.FirstClickShopBtn on every launch.
        if(!PlayerPrefs.HasKey("continuous"))
        {
            PlayerPrefs.SetInt("continuous",0);
        }
        if(!PlayerPrefs.HasKey("firstClickShopBtn"))
        {
            PlayerPrefs.SetInt("firstClickShopBtn",1);
        }
        Global.FirstClickShopBtn = PlayerPrefs.GetInt("firstClickShopBtn");
    }
    // Use this for initialization
    void Start() {
        // Empties the shared tables before GetNoti refills them; ReadServerXML clears them again
        // itself before parsing.
        ClearDictionaryXML();
        mDownloadUpdatePanelScript = DownloadUpdatePanelScript.Init;
        AudioController.Play("31001");
        UIEventListener.Get(btnYes).onClick = onClickBtnYes;
        UIEventListener.Get(randomBtn).onClick = ClickRandom;
        
        // GetNoti runs the whole XML, bundle and account chain; the rest of Start runs without
        // waiting for the download.
        StartCoroutine(GetNoti());
        NGUITools.SetActive(MUiSlider.gameObject,true);
        // mGlobalMethod is this object's own GlobalMethod, separate from MyGlobalMethod taken from
        // Main Camera2 in Awake. The ten-role fetch runs only while Global.TenRoles is empty, so a
        // repeat visit reuses the earlier result.
        mGlobalMethod = GetComponent<GlobalMethod>();
        if(Global.TenRoles.Count.Equals(0))
            mGlobalMethod.getTenRole(getTenRoleCallback);
    }

    void getTenRoleCallback(Dictionary<string, Role> mDic)
    {
        Global.TenRoles = mDic;
    }

    /// <summary>
    /// Builds a random name from the three lists ReadServerXML fills from rolename rows, picking an
    /// independent index in each and joining the f, c and l parts in that order. Each list needs at
    /// least one entry: Random.Range(0, 0) returns 0, and indexing an empty list throws.
    /// </summary>
    private void ClickRandom(GameObject go)
    {
        int i = UnityEngine.Random.Range(0, Global.RoleNames["l_nmList"].Count);
        int j = UnityEngine.Random.Range(0, Global.RoleNames["c_nmList"].Count);
        int k = UnityEngine.Random.Range(0, Global.RoleNames["f_nmList"].Count);
        
        string str1 = Global.RoleNames["l_nmList"][i];
        string str2 = Global.RoleNames["c_nmList"][j];
        string str3 = Global.RoleNames["f_nmList"][k];
        nameInput.text = str3 + str2 + str1;
    }

    /// <summary>
    /// Answer to createCountAuto. The role stored under key 1 of the user's RoleList is loaded when
    /// that entry is present and non-empty. A missing list, missing key or empty ID instead reveals
    /// the name input and hides the progress slider so the player can create a role.
    /// </summary>
    void createCountAutoCallback(User mUser)
    {
        Global.myUser = mUser;
        SaveAccountToText();
        if(mUser.RoleList!=null && mUser.RoleList.ContainsKey("1") && !string.IsNullOrEmpty(mUser.RoleList["1"]))
            MyGlobalMethod.LoadRoleById(mUser.RoleList["1"], loadRoleTryCallback);
        else
        {
            NGUITools.SetActive(inputObj,true);
            NGUITools.SetActive(MUiSlider.gameObject,false);
        }
    }
    
    /// <summary>
    /// A null role, or one missing owner or serverId, counts as failure: entry 0 is queued in
    /// WindowConstans.windowList and the game quits after QuitGame's 8-second wait. A valid role
    /// with an empty name is treated like having no role and shows the name input.
    /// </summary>
    void loadRoleTryCallback(Role mRole)
    {
        if (mRole == null || mRole.owner == null || mRole.serverId == null)
        {
            WindowConstans.windowList.Add(0);
            StartCoroutine(QuitGame());
            return;
        }
        if (!string.IsNullOrEmpty(mRole.name))
        {
            if (!PlayerPrefs.HasKey("date"))
            {
                PlayerPrefs.SetInt("date",0);
            }
            Global.CurrentRole = mRole;
            // On a first-loading run the level globals are reset to 1 and 99 before play;
            // createRoleCallback does the same.
            if (Global.LoadOnce.Equals(0))
            {
                Global.levels = 1;
                Global.noLevel = 99;
            }

            // Looks up updatePower on the object named MusicManager, which must exist in the scene
            // at this point or this line throws.
            updatePower mupdatePower = GameObject.Find("MusicManager").GetComponent<updatePower>();
            mupdatePower.SetPower();

            // CompareChallengeList performs the scene change; the slider is set full right away
            // without waiting for it.
            StartCoroutine(CompareChallengeList( Global.CurrentRole));
            MUiSlider.sliderValue = 1f;
        }
        else
        {
            NGUITools.SetActive(inputObj,true);
            NGUITools.SetActive(MUiSlider.gameObject,false);
        }

    }
    public UISlider MUiSlider;
    /// <summary>
    /// Set on the first valid click so repeated clicks cannot send a second createRole request.
    /// Only the failure path of createRoleCallback clears it, since success leaves the scene.
    /// </summary>
    bool isClick = false;
    /// <summary>
    /// An empty name, or a click while a request is pending, queues window entry 0 instead of
    /// creating a role.
    /// </summary>
    private void onClickBtnYes(GameObject mGameObject)
    {
        if (!string.IsNullOrEmpty(nameInput.text) && !isClick)
        {
            isClick = true;
            MyGlobalMethod.CreateLoading(TargeTransform);
            MyGlobalMethod.createRole(nameInput.text, createRoleCallback);
            MUiSlider.sliderValue = 0f;
            NGUITools.SetActive(MUiSlider.gameObject,true);
        }
        else
        {
            WindowConstans.windowList.Add(0);
        }
    }
   

    /// <summary>
    /// Failure resets the form: the click guard, name text, loading overlay and slider all return
    /// to their pre-click state so the player can try again.
    /// </summary>
    void createRoleCallback(Role mRole)
    {
        if (mRole == null || mRole.owner == null || mRole.serverId == null)
        {
            WindowConstans.windowList.Add(0);
            isClick = false;
            nameInput.text = string.Empty;
            MyGlobalMethod.DeleteLoading();
            MUiSlider.sliderValue = 0f;
            NGUITools.SetActive(MUiSlider.gameObject,false);
            return;
        }
        NGUITools.SetActive(inputObj, false);
        Global.CurrentRole = mRole;
        // The new role ID is written to key 1 only when that slot is missing or empty, so an
        // existing ID there is kept. The user record is then saved, and the result of the save is
        // ignored.
        if (Global.myUser.RoleList == null)
            Global.myUser.RoleList = new Dictionary<string, string>();
        if (!Global.myUser.RoleList.ContainsKey("1"))
        {
            Global.myUser.RoleList.Add("1",Global.CurrentRole._id);
        }
        else if (Global.myUser.RoleList.ContainsKey("1") && string.IsNullOrEmpty(Global.myUser.RoleList["1"]))
        {
            Global.myUser.RoleList["1"] = Global.CurrentRole._id;
        }
        MyGlobalMethod.SaveUser(Global.myUser,(string s)=>{});
        MUiSlider.sliderValue = 1f;

        if (Global.LoadOnce.Equals(0))
        {
            Global.levels = 1;
            Global.noLevel = 99;
        }
        // A new role goes straight to 03mainView without passing through CompareChallengeList,
        // unlike a loaded role.
        Application.LoadLevel("03mainView");
        
    }

    

	/// <summary>
	/// Stores the account name only when none was stored at Awake, so the key keeps the first name
	/// it receives.
	/// </summary>
	void SaveAccountToText()
	{
        if (string.IsNullOrEmpty(account))
		{
            PlayerPrefs.SetString("account", Global.myUser.name);
		}
	}
    /// <summary>
    /// Leaves 8 seconds between queueing the failure entry and quitting.
    /// </summary>
    IEnumerator QuitGame()
    {
        yield return new WaitForSeconds(8);
        Application.Quit();
    }


    private void ReadServerXML(string source)
    {
        // Clearing first matters: every table here is filled with Add, which throws on keys left
        // from an earlier parse, including the three RoleNames keys added after the loop.
        ClearDictionaryXML();
        List<string> L_nmList = new List<string>();
        List<string> C_nmList = new List<string>();
        List<string> F_nmList = new List<string>();
        XMLParser xmlParser = new XMLParser();
        XMLNode document = xmlParser.Parse(source);

        XMLNodeList mXMLNodeList = document.GetNodeList("ROOT>0>table");
        for (int i = 0; i < mXMLNodeList.Count; i++)
        {
            string id = document.GetValue("ROOT>0>table>" + i + ">@id");
            string xmltype = document.GetValue("ROOT>0>table>" + i + ">@xmltype");
            switch (xmltype)
            {
                case "customs":
                    string name = document.GetValue("ROOT>0>table>" + i + ">@name");
                    string level = document.GetValue("ROOT>0>table>" + i + ">@level");
                    string customs = document.GetValue("ROOT>0>table>" + i + ">@customs");
                    string atlasname = document.GetValue("ROOT>0>table>" + i + ">@atlasname");
                    string spritename = document.GetValue("ROOT>0>table>" + i + ">@spritename");
                    string scenename = document.GetValue("ROOT>0>table>" + i + ">@scenename");
                    string gold = document.GetValue("ROOT>0>table>" + i + ">@gold");
                    string diamond = document.GetValue("ROOT>0>table>" + i + ">@diamond");
                    string hdscene = document.GetValue("ROOT>0>table>" + i + ">@hdscene");
                    string sdscene = document.GetValue("ROOT>0>table>" + i + ">@sdscene");
                    int intlevel = Convert.ToInt32(level);
                    // Rows with IDs shorter than four characters and a level above 3 register
                    // their atlas once, with the level string stored at the same position in
                    // UiAtlasLevelList. For example, id 12 at level 5 with atlas A adds A and 5,
                    // and a later row naming A again is ignored.
                    if (intlevel > 3 && id.Length < 4 && !Global.UiAtlasNameList.Contains(atlasname))
                    {
                        Global.UiAtlasNameList.Add(atlasname);
                        Global.UiAtlasLevelList.Add(level);
                    }
                    
                    // ID length splits the rows: four or more characters produce a UiCustom in
                    // Global.Customs, and shorter IDs produce a UiLevel in Global.Levels. For
                    // example, 1001 goes to Customs and 12 goes to Levels.
                    if (id.Length >= 4)
                    {
                        UiCustom mUiCustom = new UiCustom
                        {
                            ID = id,
                            Name = name,
                            Level = Convert.ToInt32(level),
                            Customs = customs,
                            AtlasName = atlasname,
                            SpriteName = spritename,
                            SceneName = scenename,
                            Gold = Convert.ToInt32(gold),
                            Diamond = Convert.ToInt32(diamond),
                        };
                        Global.Customs.Add(mUiCustom.ID, mUiCustom);
                        
                    }
                    else
                    {
                        UiLevel mUiLevel = new UiLevel
                        {
                            ID = id,
                            Name = name,
                            Level = Convert.ToInt32(level),
                            AtlasName = atlasname,
                            SpriteName = spritename,
                            Gold = Convert.ToInt32(gold),
                            Diamond = Convert.ToInt32(diamond),
                            Hdscene=hdscene,
                            Sdscene=sdscene,
                        };
                        Global.Levels.Add(mUiLevel.ID,mUiLevel);
                    }
                    break;
                case "achievement":
                    string nameAchievement = document.GetValue("ROOT>0>table>" + i + ">@name");
                    string atlasnameAchievement = document.GetValue("ROOT>0>table>" + i + ">@atlasname");
                    string spritenameAchievement = document.GetValue("ROOT>0>table>" + i + ">@spritename");
                    string price = document.GetValue("ROOT>0>table>" + i + ">@price");
                    UiAchievement mUiAchievement = new UiAchievement
                    {
                        ID = id,
                        Name = nameAchievement,
                        AtlasName = atlasnameAchievement,
                        SpriteName = spritenameAchievement,
                        AchievementId = price,
                    };
                    Global.Achievements.Add(mUiAchievement.ID, mUiAchievement);
                    break;
                case "actions":
                    string nameAction = document.GetValue("ROOT>0>table>" + i + ">@name");
                    string levelAction = document.GetValue("ROOT>0>table>" + i + ">@level");
                    string customsAction = document.GetValue("ROOT>0>table>" + i + ">@customs");
                    string priceAction = document.GetValue("ROOT>0>table>" + i + ">@price");
                    string atlasnameAction = document.GetValue("ROOT>0>table>" + i + ">@atlasname");
                    string spritenameAction = document.GetValue("ROOT>0>table>" + i + ">@spritename");
                    string animationnameAction = document.GetValue("ROOT>0>table>" + i + ">@animationname");
                    string skeletionnameAction = document.GetValue("ROOT>0>table>" + i + ">@skeletionname");
                    
                    UiAction mUiAction = new UiAction
                    {
                        ID = id,
                        Name = nameAction,
                        Level = Convert.ToInt32(levelAction),
                        Customs = customsAction,
                        Price = Convert.ToInt32(priceAction),
                        AtlasName = atlasnameAction,
                        SpriteName = spritenameAction,
                        AnimationName = animationnameAction,
                        SkeletionName = skeletionnameAction
                    };
                    Global.Actions.Add(mUiAction.ID, mUiAction);
                    break;
                case "fashions":
                    string nameFashion = document.GetValue("ROOT>0>table>" + i + ">@name");
                    string priceFashion = document.GetValue("ROOT>0>table>" + i + ">@price");
                    string atlasnameFashion = document.GetValue("ROOT>0>table>" + i + ">@atlasname");
                    string spritenameFashion = document.GetValue("ROOT>0>table>" + i + ">@spritename");
                    string goldFashion = document.GetValue("ROOT>0>table>" + i + ">@gold");
                    string lifeFashion = document.GetValue("ROOT>0>table>" + i + ">@life");
                    string slowFashion = document.GetValue("ROOT>0>table>" + i + ">@slow");
                    string speedFashion = document.GetValue("ROOT>0>table>" + i + ">@speed");
                    string descriptionFashion = document.GetValue("ROOT>0>table>" + i + ">@description");
                    string typeFashion = document.GetValue("ROOT>0>table>" + i + ">@type");
                    string colorFashion = document.GetValue("ROOT>0>table>" + i + ">@color");
                    string assetbundlenameFashion = document.GetValue("ROOT>0>table>" + i + ">@assetbundlename");
                    string diamondFashion = document.GetValue("ROOT>0>table>" + i + ">@diamond");
                    UiFashion mUiFashion = new UiFashion
                    {
                        ID = id,
                        Name = nameFashion,
                        Price = priceFashion,
                        AtlasName = atlasnameFashion,
                        SpriteName = spritenameFashion,
                        Gold = goldFashion,
                        Life = lifeFashion,
                        Slow = slowFashion,
                        Speed = speedFashion,
                        Description = descriptionFashion,
                        Type = typeFashion,
                        Color = colorFashion,
                        AssetBundleName = assetbundlenameFashion,
                        Diamond = diamondFashion,
                    };
                    Global.Fashions.Add(mUiFashion.ID, mUiFashion);
                    break;
                case "help":
                    string nameHelp = document.GetValue("ROOT>0>table>" + i + ">@name");
                    string atlasnameHelp = document.GetValue("ROOT>0>table>" + i + ">@atlasname");
                    string spritenameHelp = document.GetValue("ROOT>0>table>" + i + ">@spritename");
                    string typeHelp = document.GetValue("ROOT>0>table>" + i + ">@type");
                    UiHelp mUiHelp = new UiHelp
                    {
                        ID = id,
                        Name = nameHelp,
                        AtlasName = atlasnameHelp,
                        SpriteName = spritenameHelp,
                        Type = typeHelp,
                    };
                    Global.Helps.Add(mUiHelp.ID, mUiHelp);
	                break;
                case "lottery":
                    string number=document.GetValue("ROOT>0>table>" + i + ">@number");
                    string probability=document.GetValue("ROOT>0>table>" + i + ">@probability");
                    UiLottery mUiLottery=new UiLottery
                                             {
                                                 ID = id,
                                                 Number = number,
                                                 Probability = probability,
                                             };
                    Global.Lotteries.Add(mUiLottery.ID,mUiLottery);
                    break;
                case "Tip":
                    string NameTip = document.GetValue("ROOT>0>table>" + i + ">@name");
                    // Only the name attribute is read for tips; atlas and sprite are set to empty
                    // strings.
                    string atlasnameTip="";
                    string spritenameTip="";
                    UiTip mUiTip = new UiTip
                    {
                        ID = id,
                        Name = NameTip,
                        AtlasName = atlasnameTip,
                        SpriteName = spritenameTip,
                    };
                    Global.TipDictionary.Add(mUiTip.ID, mUiTip);
                    break;
                // Each rolename row appends one entry to each of the three name-part lists used by
                // ClickRandom.
                case "rolename":
                    string wh_nmStr = document.GetValue("ROOT>0>table>" + i + ">@l_nm");
                    string xm_nmStr = document.GetValue("ROOT>0>table>" + i + ">@c_nm");
                    string my_nmStr = document.GetValue("ROOT>0>table>" + i + ">@f_nm");
                    L_nmList.Add(wh_nmStr);
                    C_nmList.Add(xm_nmStr);
                    F_nmList.Add(my_nmStr);

                    break;
                case "gift":
                    string giftNameStr = document.GetValue("ROOT>0>table>" + i + ">@name");
                    string giftdiamondStr = document.GetValue("ROOT>0>table>" + i + ">@diamond");
                    string giftgoldStr = document.GetValue("ROOT>0>table>" + i + ">@gold");
                    string giftpriceStr = document.GetValue("ROOT>0>table>" + i + ">@price");
                    string ydmm_id = document.GetValue("ROOT>0>table>" + i + ">@ydmmId");
                    string giftEquipStr = document.GetValue("ROOT>0>table>" + i + ">@equips");
                    // Equips holds the fashion ids of the comma-separated equips attribute.
                    List<int> giftEquips = string.IsNullOrEmpty(giftEquipStr) ? new List<int>() : giftEquipStr.Split(',').Select(e => Convert.ToInt32(e)).ToList();

                    UiGift mUiGift = new UiGift
                    {
                        ID = id,
                        Name = giftNameStr,
                        Gold = Convert.ToInt32(giftgoldStr),
                        Price = Convert.ToInt32(giftpriceStr),
                        Id = ydmm_id,
                        Equips = giftEquips,
                    };
                    Global.Gifts.Add(mUiGift.ID, mUiGift);
                    break;
                    // Only the row whose ID equals Global.PackageId sets PackageName, which
                    // GetNoti later compares with the stored NotiData; other package rows are
                    // ignored.
                    case "package":
                    if(id.Equals(Global.PackageId))
                    {
                        Global.PackageName=document.GetValue("ROOT>0>table>" + i + ">@name");
                    }
                    break;
                    case "mission":
                        string mName = document.GetValue("ROOT>0>table>" + i + ">@name");
                    string mDiamondStr = document.GetValue("ROOT>0>table>" + i + ">@diamond");
                    string mGoldStr = document.GetValue("ROOT>0>table>" + i + ">@gold");
                    UiMission mUiMission = new UiMission
                    {
                        ID = id,
                        Name = mName,
                        Diamond = mDiamondStr,
                        Gold = mGoldStr,
                    };
                    Global.Missions.Add(mUiMission.ID, mUiMission);
                    break;
            }

        }
        
        Global.RoleNames.Add("l_nmList", L_nmList);
        Global.RoleNames.Add("c_nmList", C_nmList);
        Global.RoleNames.Add("f_nmList", F_nmList);

        // When atlas names were collected, bundles load one at a time starting at index 0,
        // LoadSceneAction continues the chain, and createCountAuto runs only after LoadAtlas
        // finishes. When none were collected, the account step starts at once.
        if (Global.UiAtlasNameList.Count > 0)
        {
            count=Global.UiAtlasNameList.Count;
            index=0;
            mDownloadUpdatePanelScript.LoadScene(Global.UiAtlasNameList[index]+suffix, string.Empty, LoadSceneAction);
            
        }else
        {
            // account is empty on a first run; createCountAutoCallback then saves the name of the
            // returned user.
            MyGlobalMethod.createCountAuto(account, createCountAutoCallback);
        }
    }

    /// <summary>
    /// Clears the parsed tables but not UiAtlasNameList or UiAtlasLevelList.
    /// </summary>
    void ClearDictionaryXML()
    {
        Global.Actions.Clear();
        Global.Customs.Clear();
        Global.Levels.Clear();
        Global.Fashions.Clear();
        Global.Helps.Clear();
        Global.Achievements.Clear();
        Global.RoleNames.Clear();
        Global.TipDictionary.Clear();
        Global.Lotteries.Clear();
        Global.Gifts.Clear();
        Global.Missions.Clear();
        Global.LevelCustomAtlases.Clear();
    }
    
    /// <summary>
    /// Fetches the section XML from Global.SectionXmlSource and quits after 2 seconds only when the
    /// request reports an error and returned no text; an error that comes with some text still goes
    /// on to parsing. ReadServerXML runs before the notice request, so the bundle and account chain
    /// is started before the notice arrives.
    /// </summary>
    IEnumerator GetNoti()
    {
        WWW xmlWWW = new WWW(Global.SectionXmlSource);
        yield return xmlWWW;
        if (!string.IsNullOrEmpty(xmlWWW.error)&&string.IsNullOrEmpty(xmlWWW.text))
        {
            WindowConstans.windowList.Add(1);
            yield return new WaitForSeconds(2);
            Application.Quit();
            yield break;
        }
        ReadServerXML(xmlWWW.text);
        // On iPhone and in the OSX editor the notice is not fetched, so Global.Noti and
        // isUpDateNoti keep whatever values they already had.
        if(Application.platform.Equals(RuntimePlatform.IPhonePlayer)||Application.platform.Equals(RuntimePlatform.OSXEditor))
        {
            Debug.Log("return get notice");
        }
        else
        {
            WWW www = new WWW(Global.NotiSource);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                WindowConstans.windowList.Add(1);
                yield return new WaitForSeconds(2);
                Application.Quit();
                yield break;
            }
            Global.Noti = www.text;
            // The notice text is split on # and only the second segment is kept; for a body a#b#c,
            // Global.Noti becomes b. A body with no # makes mStrings[1] throw.
            string[] mStrings = Global.Noti.Split(new char[] { '#' });
            newData = Global.PackageName;
            if(string.IsNullOrEmpty(newData))
            {
                newData=Global.DefaultPackageName;
            }
            Global.Noti = mStrings[1];
            // NotiData is seeded with the default package name and is not changed here, so
            // isUpDateNoti is set whenever the package name from the XML differs from it. With
            // stored D and package name P, isUpDateNoti is true and NewVersion is P. A missing
            // package row falls back to the default, which gives false on a fresh install.
            if(!PlayerPrefs.HasKey("NotiData"))
            {
                PlayerPrefs.SetString("NotiData",Global.DefaultPackageName);
            }
            if(PlayerPrefs.GetString("NotiData").Equals(newData))
            {
                Global.isUpDateNoti = false;
            }
            else
            {
               
                Global.isUpDateNoti = true;
                Global.NewVersion=newData;
            }
        }
    }
    /// <summary>
    /// Bundle chain cursor shared by ReadServerXML and LoadSceneAction; count is the number of
    /// atlas names when the chain starts, and suffix is appended both for LoadScene and for the
    /// local file path.
    /// </summary>
    int index = 0;
    int count = 0;
    string suffix = ".u32";

    /// <summary>
    /// Callback for each LoadScene call: it advances the cursor and requests the next bundle, or
    /// hands the list to LoadAtlas once all are done. With three names, requests go out for 0, 1
    /// and 2, and the third callback moves index to 3 and starts LoadAtlas.
    /// </summary>
    void LoadSceneAction()
    {
        index++;
        if (index < count)
        {
            mDownloadUpdatePanelScript.LoadScene(Global.UiAtlasNameList[index] + suffix, string.Empty, LoadSceneAction);
        }
        else
        {
            StartCoroutine(LoadAtlas(Global.UiAtlasNameList));
        }
    }
    /// <summary>
    /// Builds the file URL of the local Assetbundles folder: the working directory by default, a
    /// fixed sdcard path on Android and persistentDataPath on iPhone. The result ends with a
    /// separator so a file name can be appended directly.
    /// </summary>
    string FileLocalPath()
    {
        string url;
        url = "file://" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "Assetbundles" + Path.DirectorySeparatorChar;
        if (Application.platform.Equals(RuntimePlatform.Android))
        {
            url = "file:///mnt/sdcard/Assetbundles/";
        }
        else if(Application.platform.Equals(RuntimePlatform.IPhonePlayer))
        {
            url = "file://" + Application.persistentDataPath + Path.DirectorySeparatorChar + "Assetbundles" + Path.DirectorySeparatorChar ;
        }
        return url;
    }

    /// <summary>
    /// Reads each bundle in list order. A bundle that fails to load is logged and skipped, and one
    /// whose main asset is not a GameObject is logged. Otherwise its UIAtlas is stored in
    /// Global.LevelCustomAtlases under the level string from the same list position, and Add throws
    /// if two atlases share a level.
    /// </summary>
    IEnumerator LoadAtlas(List<string> FileName)
    {
        WWW www = null;
        // This local index moves on for every bundle, loaded or not, so it follows UiAtlasLevelList.
        int index = 0;
        foreach (string s in FileName)
        {
            string filePath =FileLocalPath() + s + suffix;
            www = new WWW(filePath);
            yield return www;
            if (www.assetBundle == null)
            {
                Debug.Log(www.error);
                index++;
                continue;
            }
            GameObject mGameObject = www.assetBundle.mainAsset as GameObject;

            if (Application.platform.Equals(RuntimePlatform.IPhonePlayer) || Application.platform.Equals(RuntimePlatform.OSXEditor)||Application.platform.Equals(RuntimePlatform.Android))
            {
                mGameObject = www.assetBundle.mainAsset as GameObject;
            }
            if(mGameObject==null)
            {
                Debug.Log("mGameObject is null");
            }
            else
            {
                UIAtlas mAtlas = mGameObject.GetComponent<UIAtlas>();
                Global.LevelCustomAtlases.Add(Global.UiAtlasLevelList[index],mAtlas);
            }
            index++;
            // Unload(false) releases the bundle but keeps the atlas already taken from it, which
            // LevelCustomAtlases still references.
            www.assetBundle.Unload(false);
        }
        MyGlobalMethod.createCountAuto(account, createCountAutoCallback);
    }

    /// <summary>
    /// Without a stored LastTime key the check is skipped. Otherwise every completed-list challenge
    /// whose EndScore is still 0 is collected, and those begun at least 720 minutes ago are marked
    /// with EndScore 1 and the role ID and sent through ChallengeResult, whose reply replaces
    /// Global.CurrentRole. A challenge begun 13 hours ago gives 780 minutes and is closed; one
    /// begun 2 hours ago gives 120 and is left. Every path ends by loading 005buyAction on a
    /// first-loading run, else 03mainView.
    /// </summary>
    IEnumerator CompareChallengeList(Role mRole)
    {
        if(!PlayerPrefs.HasKey("LastTime") )
        {
            Application.LoadLevel(Global.LoadOnce.Equals(0) ? "005buyAction" : "03mainView");
            yield break;
        }

        foreach (ChallengeOp challengeOp in mRole.CompleteChallengeList.Values.Where(challengeOp => challengeOp.EndScore == 0))
        {
            noChallengeOps.Add(challengeOp);
        }
        challengeCount = noChallengeOps.Count;
        if(challengeCount==0)
        {
            Application.LoadLevel(Global.LoadOnce.Equals(0) ? "005buyAction" : "03mainView");
            yield break;
        }
        int i=0;
        int n = challengeCount;
        while(i<n)
        {
            double mExitTime = DateTime.Now.Subtract(noChallengeOps[i].BeginTime).TotalMinutes;
            if (mExitTime>=12*60)
            {
                noChallengeOps[i].EndScore = 1;
                noChallengeOps[i].mId=Global.CurrentRole._id;
                MyGlobalMethod.ChallengeResult(noChallengeOps[i],(Role role)=>{
                    Global.CurrentRole=role;});

                challengeCount--;
                // Pauses half a second after each result request before checking the next
                // challenge.
                yield return new WaitForSeconds(0.5f);
            }
            i++;
        }

        Application.LoadLevel(Global.LoadOnce.Equals(0) ? "005buyAction" : "03mainView");
        
    }

}
