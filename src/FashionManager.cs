/*
 * Drives one fashion item in the shop list. Start looks up the item's data in Global.Fashions by
 * the GameObject's name and sets up its price, ownership and buy or equip controls. Clicking the
 * icon previews the outfit on the panel. The buy button sends items whose Price is "0" (shown with
 * a Diamond amount) to gunshiTest.Order; for other items it checks money and charges through
 * GlobalMethod.Cost, and CostCallback saves the new balance, marks the item owned and swaps the
 * buy button for the checkbox. Toggling the checkbox equips or removes the item, keeping one entry
 * per fashion Type in Global.CurrentRole.HoldEntitys and Global.HaveFashions. Equipping also
 * caches the item's animation prefab, loaded from a local asset bundle, in
 * Global.AnimationPrefabsInScene under its Type.
 */
using fastJSON;
using Holoville.HOTween;
using System;
using UnityEngine;

public class FashionManager : MonoBehaviour
{
    /// <summary>
    /// gos[0] holds the gold price display and gos[1] the Diamond display; Start shows exactly one
    /// of them and sets its child "Label" text.
    /// </summary>
    public GameObject[] gos;

    //gunshiTest中相关方法
    private gunshiTest mGunshiTest;
    //该UI
    public UiFashion MUiFashion;
    //特效
    public GameObject EffectGO;
    private Transform loadingTransform;
    //mainView_006_panel_fashion中该方法
    private mainView_006_panel_fashion_new fashionScript;

    /// <summary>
    /// Every Awake overwrites the shared instance, so with several items in the list it refers to
    /// the last one awakened.
    /// </summary>
    public static FashionManager Instance
    {
        get
        {
            return instance;
        }
    }

    public UISprite itemUiSprite;
    public UISprite chooseUiSprite;
    private GameObject chooseGameObject;

    private StringToNumimage mStringToNumimage;

    private string fashionName;


    private GameObject itemGameObject;

    /// <summary>
    /// Gold, Life, Slow and Speed values in that order, parsed in Start and passed to the panel by
    /// SetBuff.
    /// </summary>
    private int[] buffs;

    public UISprite mSkeletonAnimation;
    public UISprite redLineUiSprite;
    public UICheckbox mUiCheckbox;
    private GameObject checkboxGameObject;

    private static FashionManager instance;

    public GameObject buyBtnGameObject;

    private Transform radioButtonRootTransform;

    private GlobalMethod mGlobalMethod;
    /// <summary>
    /// Set on entering ClickBuy so repeated clicks are ignored; on the paid path it stays set until
    /// CostCallback clears it after the server reply.
    /// </summary>
    private bool isClickBuyBtn;

    public GameObject nogoldTipPrefab;
    private bool nogoldTipState;
    private bool nogoldTipInstantiateState;
    private GameObject goldTipGameObject;
    private UISprite goldTipUiSprite;
    private int[] buffsInts;


    void Awake()
    {
        instance = this;
        chooseGameObject = chooseUiSprite.gameObject;
        mStringToNumimage = transform.GetComponent<StringToNumimage>();
        itemGameObject = itemUiSprite.gameObject;
        UIEventListener.Get(itemGameObject).onClick = ClickItem;
        UIEventListener.Get(itemGameObject).onDrag = OnDrag;

        checkboxGameObject = mUiCheckbox.gameObject;
        mUiCheckbox.onStateChange = OnStateChange;

        UIEventListener.Get(buyBtnGameObject).onClick = ClickBuy;

        mGlobalMethod = GetComponent<GlobalMethod>();
        // The lookups below find scene objects by exact name, so the fashion panel clone and "Main
        // Camera2" must exist when this item awakens, or GetComponent is called on a null result
        // and throws.
        loadingTransform = mainviewUI.Init.contectsTransform;
        fashionScript = GameObject.Find("mainView_006_panel_fashion_new(Clone)").GetComponent<mainView_006_panel_fashion_new>();

        mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
    }
    private void OnDrag(GameObject go, Vector2 delta)
    {
        // Dragging on an icon is forwarded to the panel so the list still scrolls when the press
        // starts on an item.
        fashionScript.MovePanel(delta, 0.2f, 3);
    }
    public void ClickBuy(GameObject go)
    {
        if (isClickBuyBtn)
        {
            return;
        }
        isClickBuyBtn = true;
        
        AudioController.Play ("24001");
        // A Price of "0" marks an item bought with diamonds through gunshiTest.Order; the flag is
        // cleared at once because no callback in this class resets it on that path.
        if (MUiFashion.Price.Equals("0"))
        {
            isClickBuyBtn = false;
            mGunshiTest.Order(MUiFashion.ID);

        }
        else
        {
            // Example: money 200 and Price "300" opens the recharge prompt and releases the flag,
            // while money of 300 or more goes on to the charge.
            if (Global.CurrentRole.money < Convert.ToInt32(MUiFashion.Price))
            {
                fashionScript.ShowRecharge(false);
                isClickBuyBtn = false;
            }
            else
            {
                BuyFashionSuccess();
                
            }
        }
    }

    /// <summary>
    /// 购买换装成功
    /// </summary>
    public void BuyFashionSuccess()
    {
        // Shows the loading indicator before the asynchronous charge, and CostCallback removes it
        // on both outcomes. The prefab download starts alongside the charge, before its result is
        // known.
        mGlobalMethod.CreateLoading(loadingTransform);
        NGUITools.SetActive(mSkeletonAnimation.gameObject, true);
        NGUITools.SetActive(EffectGO, MUiFashion.Own);
        DownLoadAnimationPrefab(MUiFashion.AssetBundleName, "clothes/");
        mGlobalMethod.Cost(MUiFashion.ID, CostCallback);
    }

    private void CostCallback(Role mRole)
    {
        // A null role, or one with no name, counts as a failed charge, and only the recharge
        // prompt is shown.
        if (mRole == null || string.IsNullOrEmpty(mRole.name))
        {
            fashionScript.ShowRecharge(false);
        }
        else
        {
            // Example: money 500 and Price "300" leaves 200 locally, which saveGold then sends
            // together with the role's star count.
            Global.CurrentRole.money -= Convert.ToInt32(MUiFashion.Price);
            saveGold();
            SetOwnState();
            // Once the item is owned, the buy button is hidden and the equip checkbox shown,
            // matching what Start does for items that are already owned.
            NGUITools.SetActive(buyBtnGameObject, !MUiFashion.Own);
            NGUITools.SetActive(checkboxGameObject, MUiFashion.Own);
            mainView_006_panel_fashion_new.Init.SetCurrentMoney();
        

            AudioController.Play("24002");

            // The achievement record id is the fashion ID with "1" appended, and the callback adds
            // the returned key to the role's achievements.
            AchievementConfig aConfig = new AchievementConfig()
            {
                _id = MUiFashion.ID + "1",
                AchievementId = MUiFashion.ID,
                Number = 1,
                RoleId = Global.CurrentRole._id
            };
            mGlobalMethod.saveAchievement(aConfig, saveAchievementCallback);
            
        }
        // Runs on both outcomes, so the loading indicator is removed and the buy button accepts
        // clicks again.
        mGlobalMethod.DeleteLoading();
        isClickBuyBtn = false;
    }
    private void saveGold()
    {
        SaveGoldConfig config = new SaveGoldConfig()
        {
            Num = Global.CurrentRole.money,
            RoleId = Global.CurrentRole._id
        };
        config.starNum = Global.CurrentRole.starNum;
        mGlobalMethod.SaveGold(config, saveGoldReturnBtnCallback);
    }
    private void saveGoldReturnBtnCallback(Role mRole)
    {
        // The server reply replaces the cached role only when it has the same owner; otherwise the
        // local copy is kept.
        if (mRole.owner.Equals(Global.CurrentRole.owner))
        {
            Global.CurrentRole = mRole;
        }
    }
    /// <summary>
    /// Checkbox handler. Checking equips the item: its buffs go to the panel, HoldEntitys maps its
    /// Type to its ID (replacing any other item of that Type), HaveFashions stores it, and its
    /// prefab is fetched.
    /// </summary>
    public void OnStateChange(bool state)
    {
        AudioController.Play("24001");

        MUiFashion.Dress = state;

        NGUITools.SetActive(chooseGameObject, state);

        bool hashStatus = Global.CurrentRole.HoldEntitys.ContainsKey(MUiFashion.Type);

        if (state)
        {
            SetBuff(buffs, true);
            mainView_006_panel_fashion_new.Init.SetCurrentAnimation(MUiFashion, MUiFashion.Dress);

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
        else
        {
            if (hashStatus)
            {
                // Unequipping sends four zeros for this Type, clearing the buff values while
                // keeping the same array length as on equip.
                int[] buff = new int[4];
                SetBuff(buff, true);
                // The Type slot is cleared only if it still holds this item, so unchecking does
                // not remove another item of the same Type that was equipped since.
                bool status = Global.CurrentRole.HoldEntitys[MUiFashion.Type].Equals(MUiFashion.ID);
                if (status)
                {
                    Global.CurrentRole.HoldEntitys.Remove(MUiFashion.Type);
                }

                GetOffFashion();
            }

            // Runs even when no item of this Type was held, and removes the HaveFashions entry for
            // the Type whichever item it holds.
            DeleteEntityConfig();
        }
    }
   /// <summary>
   /// Previews the item: it hands the item to the panel, shows its highlight and, if owned, the
   /// effect, and sends its buffs with state false. For example, clicking A sets
   /// currentFashionDressId to A and fashionDress to true, clicking A again flips fashionDress to
   /// false, and then clicking B sets B and true.
   /// </summary>
   private void ClickItem(GameObject go)
    {
        mainView_006_panel_fashion_new.Init.SetFashion(MUiFashion, gameObject);

        NGUITools.SetActive(mSkeletonAnimation.gameObject, true);
        NGUITools.SetActive(EffectGO, MUiFashion.Own);
        SetBuff(buffs, false);

        if (string.IsNullOrEmpty(Global.currentFashionDressId))
        {
            Global.currentFashionDressId = MUiFashion.ID;
            Global.fashionDress = true;
            mainView_006_panel_fashion_new.Init.SetCurrentAnimation(MUiFashion, Global.fashionDress);
        }
        else
        {
            if (!string.IsNullOrEmpty(Global.currentFashionDressId) && Global.currentFashionDressId.Equals(MUiFashion.ID))
            {
                Global.fashionDress = !Global.fashionDress;
                mainView_006_panel_fashion_new.Init.SetCurrentAnimation(MUiFashion, Global.fashionDress);
            }
            else
            {
                Global.currentFashionDressId = MUiFashion.ID;
                Global.fashionDress = true;
                mainView_006_panel_fashion_new.Init.SetCurrentAnimation(MUiFashion, Global.fashionDress);
            }
        }
    }

    void Start()
    {
        fashionName = name;
        // The GameObject's name is the key into Global.Fashions, so each list entry must be named
        // after its fashion entry.
        MUiFashion = Global.Fashions[fashionName];

        // The checkbox starts checked only when the role currently holds this exact ID for the
        // item's Type.
        if (Global.CurrentRole.HoldEntitys.ContainsKey(MUiFashion.Type)&&Global.CurrentRole.HoldEntitys[MUiFashion.Type].Equals(MUiFashion.ID))
        {
            mUiCheckbox.startsChecked = true;
        }

        itemUiSprite.atlas.name = MUiFashion.AtlasName;
        itemUiSprite.spriteName = MUiFashion.SpriteName;

        NGUITools.SetActive(chooseUiSprite.gameObject, false);

        mStringToNumimage.SetNumToImage(MUiFashion.Price);

        NGUITools.SetActive(mSkeletonAnimation.gameObject, false);
        NGUITools.SetActive(EffectGO, false);

        redLineUiSprite.enabled = false;

        // Ownership comes from the keys of the role's Entitys; an owned item also shows the red
        // line sprite.
        foreach (string id in Global.CurrentRole.Entitys.Keys)
        {
            if (id.Equals(MUiFashion.ID))
            {
                MUiFashion.Own = true;
                redLineUiSprite.enabled = true;
                break;
            }
        }

        radioButtonRootTransform = transform.parent;
        // All checkboxes under the same parent form one radio group, so checking one item unchecks
        // the others in the list.
        mUiCheckbox.radioButtonRoot = radioButtonRootTransform;
        
        NGUITools.SetActive(buyBtnGameObject, !MUiFashion.Own);
        NGUITools.SetActive(checkboxGameObject, MUiFashion.Own);

        buffs = new int[]
        {
            Convert.ToInt32(MUiFashion.Gold),
            Convert.ToInt32(MUiFashion.Life),
            Convert.ToInt32(MUiFashion.Slow),
            Convert.ToInt32(MUiFashion.Speed)
        };
        // The same Price "0" test as in ClickBuy decides whether the Diamond amount or the price
        // is shown.
        if (MUiFashion.Price.Equals("0"))
        {
            NGUITools.SetActive(gos[0], false);
            NGUITools.SetActive(gos[1], true);
            gos[1].transform.FindChild("Label").GetComponent<UILabel>().text = MUiFashion.Diamond;
        }
        else
        {
            NGUITools.SetActive(gos[0], true);
            NGUITools.SetActive(gos[1], false);
            gos[0].transform.FindChild("Label").GetComponent<UILabel>().text = MUiFashion.Price;
        }
    }

    /// <summary>
    /// The buffs always apply to this item's Type; state is true on equip and unequip, and false on
    /// preview.
    /// </summary>
    void SetBuff(int[] mBuffs,bool state)
    {
        mainView_006_panel_fashion_new.Init.SetBuffs(MUiFashion.Type, mBuffs, state);
    }

    /// <summary>
    /// Returns at once if the item is already owned; otherwise it marks the item owned and shows
    /// the red line.
    /// </summary>
    public void SetOwnState()
    {
        if (MUiFashion.Own)
        {
            return;
        }
        MUiFashion.Own = true;

        redLineUiSprite.enabled = true;
    }

    /// <summary>
    /// The two-argument form also shows or hides the choose sprite according to own.
    /// </summary>
    public void SetDressState(bool dress, bool own)
    {
        MUiFashion.Dress = dress;
        NGUITools.SetActive(chooseUiSprite.gameObject, own);
    }

    public void SetDressState(bool dress)
    {
        MUiFashion.Dress = dress;
    }

    /// <summary>
    /// Hides the highlight and effect that ClickItem and BuyFashionSuccess show.
    /// </summary>
    public void SelectFashion()
    {
        NGUITools.SetActive(mSkeletonAnimation.gameObject, false);
        NGUITools.SetActive(EffectGO, false);
    }

    void GetOffFashion()
    {
        // Type codes "0" to "4" clear Global.isHat, isTie, isClothes, isShose and isUmbrella in
        // that order; any other Type leaves every flag unchanged.
        if (MUiFashion.Type.Equals("0"))
        {
            Global.isHat = false;
        }
        else if (MUiFashion.Type.Equals("1"))
        {
            Global.isTie = false;
        }
        else if (MUiFashion.Type.Equals("2"))
        {
            Global.isClothes = false;
        }
        else if (MUiFashion.Type.Equals("3"))
        {
            Global.isShose = false;
        }
        else if (MUiFashion.Type.Equals("4"))
        {
            Global.isUmbrella = false;
        }
    }
    private void SaveEntityConfig()
    {
        // Keeps one entry per Type, overwriting the previously stored item.
        if (Global.HaveFashions.ContainsKey(MUiFashion.Type))
        {
            Global.HaveFashions[MUiFashion.Type] = MUiFashion;
        }
        else
        {
            Global.HaveFashions.Add(MUiFashion.Type, MUiFashion);
        }
    }

    private void DeleteEntityConfig()
    {
        if (Global.HaveFashions.ContainsKey(MUiFashion.Type))
        {
            Global.HaveFashions.Remove(MUiFashion.Type);
        }
    }


    private void DownLoadAnimationPrefab(string assetbundlename,string path)
    {
        DownloadUpdatePanelScript.Init.LoadScene(assetbundlename, path, LoadSceneAction);
    }

    /// <summary>
    /// Stops when a prefab for this Type is already cached, so a later item of the same Type does
    /// not load while an earlier one is stored under that key.
    /// </summary>
    private void LoadSceneAction()
    {
        if (Global.AnimationPrefabsInScene.ContainsKey(MUiFashion.Type))
        {
            return;
        }
        AddFashionGO(MUiFashion.AssetBundleName);
    }

    #region 换装物体加载

    private string FileLocalPath()
    {
        // The default is the working directory's Assetbundles/clothes folder, and Android and iOS
        // replace it with their own paths. The trailing separator lets FileName be appended
        // directly.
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
    public void AddFashionGO(string FileName)
    {
        StartCoroutine(openLevel(FileName));
    }

    System.Collections.IEnumerator openLevel(string FileName)
    {
        string filePath = FileLocalPath() + FileName;
        WWW www = new WWW(filePath);
        yield return www;

        // A failed load leaves assetBundle null; the error is logged and nothing is cached.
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
            // The prefab is cached under the item's Type, replacing any earlier prefab stored
            // under that key.
            Global.AnimationPrefabsInScene[MUiFashion.Type] = mGameObject;
        }

        // Unload(false) releases the bundle's data but keeps the loaded prefab, so the cached
        // reference stays usable.
        www.assetBundle.Unload(false);
        www.Dispose();
    }

    #endregion

    /// <summary>
    /// Duplicate keys are ignored, so a repeated purchase adds nothing.
    /// </summary>
    private void saveAchievementCallback(string mstr)
    {
        if (!Global.CurrentRole.achievements.ContainsKey(mstr))
        {
            Global.CurrentRole.achievements.Add(mstr, mstr);
        }
    }

}
