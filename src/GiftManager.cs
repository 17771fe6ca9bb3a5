/*
 * Drives one gift-pack entry in the shop. Start reads its UiGift from Global.Gifts by the
 * GameObject's name, fills the name, price and gold or diamond displays, and adds one icon per
 * equipment ID to EquitGrid. The buy button sends the pack ID to gunshiTest.Order, and
 * BuyGiftSucceed records the purchase in the "Gift" PlayerPrefs string and disables the button.
 * The other methods mark an item owned, equip it by Type in Global.CurrentRole.HoldEntitys and
 * Global.HaveFashions, and cache its animation prefab from a local asset bundle, just as the
 * fashion item handler does.
 */
using UnityEngine;

public class GiftManager : MonoBehaviour
{
    //gunshiTest中相关方法
    private gunshiTest mGunshiTest;
    private GlobalMethod mGlobalMethod;
    //该UI文件
    public UiGift MUiGift = new UiGift();
    public StringToNumimage[] StringToNumimages;
    //购买按钮
    public GameObject BuyBtn;
    //0名字  1价格
    public UILabel[] Labels;
    //ID
    private string id;
    //花费钻石
    private int RmbNum;

    public UISprite equitGo;
    public UIGrid EquitGrid;

    private UiFashion MUiFashion;

    /// <summary>
    /// Sets the Id on the default UiGift; Start later replaces MUiGift with the entry from
    /// Global.Gifts.
    /// </summary>
    public GiftManager(string ID)
    {
        MUiGift.Id = ID;
    }

    //info: 初始化
    private void Awake()
    {
        // Both scene objects are found by exact name and must exist when this entry awakens.
        mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
        mGlobalMethod = GameObject.Find("mainView_008_panel_gold(Clone)").GetComponent<GlobalMethod>();
    }



    //info: 初始化
    private void Start()
    {
        // The GameObject's name is the key into Global.Gifts; after ChangeBtnState the object is
        // renamed to the gift's Id.
        id = name;
        MUiGift = Global.Gifts[id];

        ChangeBtnState();

        name = MUiGift.Id;

        UIEventListener.Get(BuyBtn).onClick = OnClick;

        Labels[0].text = MUiGift.Name;

        Labels[1].text = MUiGift.Price.ToString();

        // Non-zero Gold shows the gold amount image. Otherwise the gold sprite and both number
        // images are hidden and Labels[2] is shown instead. The Diamond image is filled but stays
        // hidden.
        if (MUiGift.Gold != 0)
        {
            StringToNumimages[0].SetNumToImage(MUiGift.Diamond.ToString());
            StringToNumimages[1].SetNumToImage(MUiGift.Gold.ToString());
            NGUITools.SetActive(StringToNumimages[0].gameObject, false);
            NGUITools.SetActive(StringToNumimages[1].gameObject, true);
            NGUITools.SetActive(Labels[2].gameObject, false);
        }
        else
        {
            NGUITools.SetActive(transform.FindChild("Sprite (gold)").gameObject, false);
            NGUITools.SetActive(Labels[2].gameObject, true);
            NGUITools.SetActive(StringToNumimages[0].gameObject, false);
            NGUITools.SetActive(StringToNumimages[1].gameObject, false);
        }

        GameObject clothGo = null;
        
        // Adds one icon per entry in Equips. Each clone of the template goes under EquitGrid,
        // scaled to 60 by 63, and its sprite name finally comes from the Global.Fashions entry
        // keyed by that equipment ID.
        for(int i=0; i < MUiGift.Equips.Count; i++)
        {
            clothGo = Object.Instantiate(equitGo.gameObject) as GameObject;
            clothGo.name = MUiGift.ID;
            clothGo.transform.parent = EquitGrid.transform;
            clothGo.transform.localPosition = Vector3.zero;
            clothGo.transform.localScale = new Vector3(60, 63, 0);
            clothGo.SetActive(true);
            UISprite iconSprite = clothGo.GetComponent<UISprite>();
            iconSprite.spriteName = MUiGift.Equips[i].ToString();
            
            iconSprite.spriteName = Global.Fashions[MUiGift.Equips[i].ToString()].SpriteName;
        }

        // Asks the grid to lay out the new children.
        EquitGrid.repositionNow = true;
    }



    private void OnClick(GameObject go)
    {
        mGunshiTest.Order(MUiGift.Id);
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    public void BuyGiftSucceed()
    {
        // Passes the pack's gold, with zero diamonds, through Global for FinalSaveBuy to save.
        Global.NewDiamond = 0;
        Global.NewGold = MUiGift.Gold;
        mGunshiTest.FinalSaveBuy();
        // Every pack Id except this one is appended to the "Gift" string, so only those packs are
        // blocked from a second purchase by ChangeBtnState.
        if (MUiGift.Id != "30000824934014")
        {
            PlayerPrefs.SetString("Gift", PlayerPrefs.GetString("Gift") + MUiGift.Id);
        }
        ChangeBtnState();
    }



    /// <summary>
    /// A null role, or one with no name, stops here. Otherwise the item is marked owned and
    /// equipped, a sound plays, an achievement is saved and the loading indicator is removed.
    /// </summary>
    private void CostGiftCallback(Role mRole)
    {

        if (mRole == null || string.IsNullOrEmpty(mRole.name))
        {
            return;
        }

        SetOwnState();

        AudioController.Play("24002");

        AchievementConfig aConfig = new AchievementConfig()
        {
            _id = MUiFashion.ID + "1",
            AchievementId = MUiFashion.ID,
            Number = 1,
            RoleId = Global.CurrentRole._id
        };
        mGlobalMethod.saveAchievement(aConfig, saveAchievementCallback);

        mGlobalMethod.DeleteLoading();
    }

    private void saveAchievementCallback(string mstr)
    {
        if (!Global.CurrentRole.achievements.ContainsKey(mstr))
        {
            Global.CurrentRole.achievements.Add(mstr, mstr);
        }
    }



    /// <summary>
    /// Returns at once if the item is already owned; otherwise it marks the item owned and equips
    /// it.
    /// </summary>
    public void SetOwnState()
    {
        if (MUiFashion.Own)
        {
            return;
        }
        MUiFashion.Own = true;

        Equip();

    }

    #region 换装物体加载

    private void DownLoadAnimationPrefab(string assetbundlename, string path)
    {
        DownloadUpdatePanelScript.Init.LoadScene(assetbundlename, path, LoadSceneAction);
    }

    /// <summary>
    /// Stops if this Type already has a cached prefab.
    /// </summary>
    private void LoadSceneAction()
    {
        if (Global.AnimationPrefabsInScene.ContainsKey(MUiFashion.Type))
        {
            return;
        }
        AddFashionGO(MUiFashion.AssetBundleName);
    }

    public void AddFashionGO(string FileName)
    {
        StartCoroutine(openLevel(FileName));
    }

    /// <summary>
    /// Loads the bundle from FileLocalPath and logs and stops on failure. Otherwise it caches the
    /// main asset as a GameObject under the item's Type, then releases the bundle while keeping the
    /// prefab.
    /// </summary>
    System.Collections.IEnumerator openLevel(string FileName)
    {
        string filePath = FileLocalPath() + FileName;

        WWW www = new WWW(filePath);
        yield return www;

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

        www.assetBundle.Unload(false);
        www.Dispose();
    }

    private string FileLocalPath()
    {
        string localPath = "file://" + System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "Assetbundles" + System.IO.Path.DirectorySeparatorChar + "clothes" + System.IO.Path.DirectorySeparatorChar;

        if (Application.platform == RuntimePlatform.Android)
        {
            localPath = "file:///mnt/sdcard/Assetbundles/clothes/";
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            localPath = "file://" + Application.persistentDataPath + "/Assetbundles/clothes/";
        }
        return localPath;
    }

    /// <summary>
    /// Equipping replaces any other item held for the same Type in HoldEntitys, stores this item in
    /// HaveFashions and starts fetching its prefab.
    /// </summary>
    private void Equip()
    {
        MUiFashion.Dress = true;
        bool hashStatus = Global.CurrentRole.HoldEntitys.ContainsKey(MUiFashion.Type);

        if (!hashStatus)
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

    #endregion

    private void SaveEntityConfig()
    {
        if (Global.HaveFashions.ContainsKey(MUiFashion.Type))
        {
            Global.HaveFashions[MUiFashion.Type] = MUiFashion;
        }
        else
        {
            Global.HaveFashions.Add(MUiFashion.Type, MUiFashion);
        }
    }

    private void ChangeBtnState()
    {
        if (PlayerPrefs.HasKey("Gift"))
        {
            string s = PlayerPrefs.GetString("Gift");
            // This is a substring test on the concatenated Id string, so the button is disabled
            // when this Id appears anywhere in it, including inside a longer recorded Id.
            if (s.Contains(MUiGift.Id))
            {
                UIImageButton btn = BuyBtn.GetComponent<UIImageButton>();
                btn.isEnabled = false;
                btn.enabled = false;
            }
        }
    }

}
