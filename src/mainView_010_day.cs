/*
 * Shows a consecutive-login reward panel: Start loads the saved streak into the current role and
 * lights the sprites for claimed days and today, and the Get button grants today's reward once.
 * Days 1, 4 and 6 grant a fashion through GlobalMethod.CostGiftFashions, whose callback marks it
 * owned, equips it, loads its asset bundle into the shared prefab table and hides the panel. Other
 * days add gold and save it, and that callback refreshes the gold label and destroys the panel.
 * Hiding or destroying the panel runs OnDisable, which spawns the award prefab.
 */
using UnityEngine;
using System.Collections;

public class mainView_010_day : MonoBehaviour
{
    public GameObject AwardGameObject;
    Transform contentTransform;
    private GlobalMethod mGlobalMethod;
    public UISprite[] UiSprites;
    public UISprite[] GetUiSprites;
    public UISprite[] CurrentUiSprites;
    public GameObject GetBtn;
    /// <summary>
    /// Gold per day, indexed by the clamped day 0..6; indices 1, 4 and 6 are never read because
    /// GetGold returns early with a fashion on those days.
    /// </summary>
    private int[] goldInts;
    /// <summary>
    /// Fashion chosen by GetGold; owning, equipping and the bundle load all read this field, so it
    /// must be set before CostCallback runs.
    /// </summary>
    private UiFashion MUiFashion;
    /// <summary>
    /// Set after the first click so further clicks cannot grant the reward twice while the save is
    /// still pending.
    /// </summary>
    bool isGet;
    // Use this for initialization
    void Awake()
    {
        mGlobalMethod = GetComponent<GlobalMethod>();
        UIEventListener.Get(GetBtn).onClick = ClickGet;
        // Cached here because InitializeAward parents the spawned prefab under it when the panel
        // is disabled.
        contentTransform = mainviewUI.Init.contectsTransform;

    }
    private void ClickGet(GameObject go)
    {
        if (isGet)
        {
            return;
        }
        GetGold(Global.CurrentRole.LoadNum);
        isGet = true;

    }
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, which GetGold treats as day 0 and pays
        // goldInts[0] = 600.
        int mLoadNumber = PlayerPrefs.GetInt("continuous");
        Global.CurrentRole.LoadNum=mLoadNumber;
        goldInts = new int[]{600,6000,1200,1500,5000,2500,10000};
        ShowGet(Global.CurrentRole.LoadNum);


    }
    private void GetGold(int day)
    {
        // Streaks longer than six days collapse onto day 6, e.g. LoadNum 10 grants the day-6
        // fashion.
        if (day > 6)
        {
            day = 6;
        }
        if (day == 1)
        {
            MUiFashion = Global.Fashions["10201"];
            mGlobalMethod.CostGiftFashions(MUiFashion.ID, CostCallback);
            return;
        }
        if (day == 6)
        {
            MUiFashion = Global.Fashions["10301"];
            mGlobalMethod.CostGiftFashions(MUiFashion.ID, CostCallback);
            return;
        }
        if (day == 4)
        {
            MUiFashion = Global.Fashions["10501"];
            mGlobalMethod.CostGiftFashions(MUiFashion.ID, CostCallback);
            return;
        }

        // Example: day 2 adds goldInts[2] = 1200 to the local money first, and that new total is
        // what gets saved.
        Global.CurrentRole.money += goldInts[day];
        SaveGoldConfig mGold = new SaveGoldConfig() { Num = Global.CurrentRole.money, RoleId = Global.CurrentRole._id };
        // The loading overlay stays up until saveGoldCallback removes it.
        mGlobalMethod.CreateLoading(transform);
        mGlobalMethod.SaveLoadGold(mGold, saveGoldCallback);
    }

    private void saveGoldCallback(Role mRole)
    {
        // Only a response for the same owner is applied; any other role leaves the overlay and the
        // panel in place.
        if (mRole.owner.Equals(Global.CurrentRole.owner))
        {

            Global.CurrentRole = mRole;
            mainviewUI.Init.SetGoldNum(Global.CurrentRole.money+"");
            mGlobalMethod.DeleteLoading();
            // Destroying the panel runs OnDisable, which spawns the award prefab.
            Destroy(gameObject);
        }
    }

    private void CostCallback(Role mRole)
    {
        // Ownership and equipping are applied before the panel hides, and hiding runs OnDisable
        // and the award prefab spawn.
        SetOwnState();
        AudioController.Play("24002");
        transform.gameObject.SetActive(false);

    }
    private void saveAchievementCallback(string mstr)
    {
        if (!Global.CurrentRole.achievements.ContainsKey(mstr))
        {
            Global.CurrentRole.achievements.Add(mstr, mstr);
        }

    }

    /// <summary>
    /// 设置拥有状态
    /// </summary>
    public void SetOwnState()
    {
        // An already-owned fashion returns here, so granting it again neither re-equips it nor
        // reloads its bundle.
        if (MUiFashion.Own)
        {
            return;
        }
        MUiFashion.Own = true;
        Equip();
    }
    private void DownLoadAnimationPrefab(string assetbundlename, string path)
    {

        // The bundle is fetched into the clothes folder first; LoadSceneAction then reads it from
        // disk.
        DownloadUpdatePanelScript.Init.LoadScene(assetbundlename, path, LoadSceneAction);
    }
    /// <summary>
    /// 回调
    /// </summary>
    private void LoadSceneAction()
    {
        // A prefab already cached for this fashion type is kept, so the new fashion's bundle is
        // not loaded over it.
        if (Global.AnimationPrefabsInScene.ContainsKey(MUiFashion.Type))
        {
            return;
        }
        AddFashionGO(MUiFashion.AssetBundleName);
    }
    /// <summary>
    /// 添加动作风格实体对象
    /// </summary>
    public void AddFashionGO(string FileName)
    {
        StartCoroutine(openLevel(FileName));
    }

    IEnumerator openLevel(string FileName)
    {
        string filePath = FileLocalPath() + FileName;
        WWW www = new WWW(filePath);
        yield return www;
        // A missing or unreadable file is logged and leaves the prefab table untouched.
        if (www.assetBundle == null)
        {
            Debug.LogError(www.error);
            www.Dispose();
            yield break;
        }
        if (www.assetBundle.mainAsset == null)
        {
            Debug.LogError(" main asset is null");
        }
        GameObject mGameObject = www.assetBundle.mainAsset as GameObject;

        if (mGameObject == null)
        {
            Debug.LogError("is null");
        }
        else
        {
            Global.AnimationPrefabsInScene[MUiFashion.Type] = mGameObject;
        }
        // Unload(false) releases the bundle data but keeps the loaded prefab alive in the table.
        www.assetBundle.Unload(false);
        www.Dispose();

    }
    /// <summary>
    /// 本地文件路径
    /// </summary>
    private string FileLocalPath()
    {
        // Editor and desktop default to a file URL under the working directory; Android and iOS
        // override it with their own storage roots.
        string mPath = "file://" + System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "Assetbundles" + System.IO.Path.DirectorySeparatorChar + "clothes" + System.IO.Path.DirectorySeparatorChar;
        if (Application.platform == RuntimePlatform.Android)
        {

            mPath = "file:///mnt/sdcard/Assetbundles/clothes/";

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mPath = "file://" + Application.persistentDataPath + "/Assetbundles/clothes/";

        }
        return mPath;
    }
    /// <summary>
    /// 装备
    /// </summary>
    private void Equip()
    {
        MUiFashion.Dress = true;
        // One held entity per type: equipping replaces any earlier ID of the same type.
        bool mHaveType = Global.CurrentRole.HoldEntitys.ContainsKey(MUiFashion.Type);
        if (!mHaveType)
        {
            Global.CurrentRole.HoldEntitys.Add(MUiFashion.Type, MUiFashion.ID);
        }
        else
        {
            Global.CurrentRole.HoldEntitys[MUiFashion.Type] = MUiFashion.ID;
        }
        SaveEntityConfig();
        DownLoadAnimationPrefab(MUiFashion.AssetBundleName, "clothes/");
    }
    /// <summary>
    /// 保存装备的物理实体
    /// </summary>
    private void SaveEntityConfig()
    {

        // Keyed by type as well, so HaveFashions keeps only the latest fashion of each type.
        if (Global.HaveFashions.ContainsKey(MUiFashion.Type))
        {
            Global.HaveFashions[MUiFashion.Type] = MUiFashion;
        }
        else
        {
            Global.HaveFashions.Add(MUiFashion.Type, MUiFashion);
        }

    }

    private void ShowGet(int mDay)
    {
        if (mDay > 6)
        {
            mDay = 6;
        }
        // Example: mDay 3 enables GetUiSprites 0..2 as claimed and index 3 of UiSprites and
        // CurrentUiSprites as today; those two arrays need seven entries and GetUiSprites six.
        for (int i = 0, len = mDay; i < len; i++)
        {
            GetUiSprites[i].enabled = true;
        }
        UiSprites[mDay].enabled = true;
        CurrentUiSprites[mDay].enabled = true;

    }

    void OnDisable()
    {
        // Runs on both hiding and destroying, spawning the next prefab under contentTransform.
        InitializeAward();
    }

    void InitializeAward()
    {
        GameObject Content = Instantiate(AwardGameObject) as GameObject ;
        Content.transform.parent = contentTransform;//设定父对象
        Content.transform.localPosition = new Vector3(0, 0, -50);
        Content.transform.localScale = Vector3.one;
    }
}
