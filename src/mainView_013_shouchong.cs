/*
 * Sells the gift g1001 from a purchase panel: Buy starts an order through gunshiTest, and
 * BuyGiftSucceed grants the gift's gold and each of its fashions. It then saves the purchase,
 * records the gift ID in PlayerPrefs and returns to the main view scene. Each fashion grant goes
 * through GlobalMethod.CostGiftFashions, whose callback marks the fashion owned, equips it, loads
 * its asset bundle into the shared prefab table and saves an achievement. Those steps all read the
 * MUiFashion field, so they act on whichever fashion it holds when the callback runs.
 */
using UnityEngine;
using System.Collections;

public class mainView_013_shouchong : MonoBehaviour
{

    public GameObject BackBtn;
    public GameObject BuyBtn;
    private gunshiTest mGunshiTest;
    private UiFashion MUiFashion;
    private GlobalMethod mGlobalMethod;
    UiGift MUiGift;

    void Awake()
    {
        mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
        mGlobalMethod = transform.GetComponent<GlobalMethod>();
        // The gift whose gold and equip list BuyGiftSucceed grants.
        MUiGift = Global.Gifts["g1001"];
        UIEventListener.Get(BuyBtn).onClick = Buy;
        UIEventListener.Get(BackBtn).onClick = Back;
    }

    void Buy(GameObject mGameobject)
    {
        mGunshiTest.Order("30000824934015");
    }

    void Back(GameObject mGameobject)
    {
        Application.LoadLevel("03mainView");
    }
    public void BuyGiftSucceed()
    {
        Global.NewDiamond = 0;
        // Gold and fashion IDs are handed over through Global rather than applied to the role
        // here.
        Global.NewGold = MUiGift.Gold;
        Global.GiftFashionId = MUiGift.Equips;
        foreach (int item in Global.GiftFashionId)
        {
            string mStr = item.ToString();
            // MUiFashion is overwritten on each pass; with several equips, a callback that runs
            // after the loop sees the last fashion.
            MUiFashion = Global.Fashions[mStr];
            mGlobalMethod.CostGiftFashions(MUiFashion.ID, CostGiftCallback);
        }
        mGunshiTest.FinalSaveBuy();
        // The gift ID is appended with no separator, e.g. an existing "g1001" becomes
        // "g1001g1001".
        PlayerPrefs.SetString("Gift", PlayerPrefs.GetString("Gift") + MUiGift.Id);
        NGUITools.SetActive(GameObject.Find("mainView_013_shouchong"), false);
        // The scene load follows immediately, without waiting for the fashion callbacks.
        Application.LoadLevel("03mainView");

    }
    private void CostGiftCallback(Role mRole)
    {
        // A null role or one without a name is ignored, so nothing is owned, equipped or recorded.
        if (mRole == null || string.IsNullOrEmpty(mRole.name))
        {
            return;
        }
        SetOwnState();
        AudioController.Play("24002");
        // The achievement record ID is the fashion ID with "1" appended, e.g. fashion 500 gives
        // 5001.
        AchievementConfig achievementConfig = new AchievementConfig() { _id = MUiFashion.ID + "1", AchievementId = MUiFashion.ID, Number = 1, RoleId = Global.CurrentRole._id };
        mGlobalMethod.saveAchievement(achievementConfig, saveAchievementCallback);

        mGlobalMethod.DeleteLoading();
    }
    private void saveAchievementCallback(string mstr)
    {
        // Checked first so the same achievement is recorded only once.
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
        // An already-owned fashion is neither re-equipped nor has its bundle reloaded.
        if (MUiFashion.Own)
        {
            return;
        }
        MUiFashion.Own = true;
        Equip();
    }
    private void DownLoadAnimationPrefab(string assetbundlename, string path)
    {

        DownloadUpdatePanelScript.Init.LoadScene(assetbundlename, path, LoadSceneAction);
    }
    /// <summary>
    /// 回调
    /// </summary>
    private void LoadSceneAction()
    {
        // An existing prefab for this type is left in place.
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
        // A missing or unreadable bundle file is logged and leaves the prefab table untouched.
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
        // Unload(false) releases the bundle but keeps the loaded prefab referenced in the table.
        www.assetBundle.Unload(false);
        www.Dispose();

    }
    /// <summary>
    /// 本地文件路径
    /// </summary>
    private string FileLocalPath()
    {
        // Editor and desktop default to the working directory; Android and iOS use their own
        // storage roots.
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
        // Equipping replaces any earlier entity ID of the same type.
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

        // HaveFashions keeps one fashion per type, the most recently equipped.
        if (Global.HaveFashions.ContainsKey(MUiFashion.Type))
        {
            Global.HaveFashions[MUiFashion.Type] = MUiFashion;
        }
        else
        {
            Global.HaveFashions.Add(MUiFashion.Type, MUiFashion);
        }

    }
}
