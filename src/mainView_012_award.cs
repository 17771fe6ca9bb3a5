/*
 * Runs a free prize draw panel: Open swaps the gift box for the award view and draws a gold amount
 * weighted by the probabilities in Global.Lotteries. Get saves the role's money plus that amount,
 * and the save callback refreshes the gold digits and destroys the panel. Start caches the parent
 * transform and the gold digit display used later. When the panel is disabled or destroyed and an
 * update is flagged, OnDisable spawns the notice panel.
 */
using UnityEngine;
using System.Collections.Generic;
using FreePrizeDraw;

public class mainView_012_award : MonoBehaviour
{
    public GameObject BtnBackGO;
    public GameObject BtnOpenGO;
    public GameObject BtnGetGO;
    public GameObject giftboxGO;
    public GameObject AwardGO;
    public UILabel AwardUiLabel;
    public GameObject NotiPanel;
    private Transform myTransform;
    private GlobalMethod mGlobalMethod;
    Transform parenTransform;
    /// <summary>
    /// Pairs of lottery ID and probability, filled by FreePrizeDraw in the order of
    /// Global.Lotteries.
    /// </summary>
    List<KeyValuePair<long, double>> elements = new List<KeyValuePair<long, double>>();
    int reward;
    private StringToNumimage goldStringToNumimage;

    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(BtnBackGO).onClick = ClickBack;
        UIEventListener.Get(BtnOpenGO).onClick = ClickOpen;
        UIEventListener.Get(BtnGetGO).onClick = ClickGet;
        myTransform = transform;
        mGlobalMethod = GetComponent<GlobalMethod>();
    }

    private void ClickGet(GameObject go)
    {
        // The new total is computed locally, and the star count is carried along unchanged.
        SaveGoldConfig mGold = new SaveGoldConfig() { Num = Global.CurrentRole.money + reward, RoleId = Global.CurrentRole._id };
        mGold.starNum = Global.CurrentRole.starNum;
        mGlobalMethod.CreateLoading(transform);
        mGlobalMethod.SaveLoadGold(mGold, saveGoldBackBtnCallback);
        // With LoadOnce at 0 the scene change starts right after the save request, without waiting
        // for its callback.
        if (Global.LoadOnce == 0)
        {
            Application.LoadLevel("005buyAction");
        }
    }
    private void saveGoldBackBtnCallback(Role mRole)
    {
        // Only a response for the current owner is applied.
        if (mRole.owner == Global.CurrentRole.owner)
        {
            Global.CurrentRole = mRole;

            goldStringToNumimage.SetNumToImage(Global.CurrentRole.money.ToString());
            mGlobalMethod.DeleteLoading();
            Destroy(gameObject);
        }
    }

    private void ClickOpen(GameObject go)
    {
        NGUITools.SetActive(AwardGO, true);
        NGUITools.SetActive(giftboxGO, false);
        NGUITools.SetActive(BtnGetGO, true);
        NGUITools.SetActive(BtnOpenGO, false);
        FreePrizeDraw();
    }

    private void ClickBack(GameObject go)
    {
        mGlobalMethod.CreateLoading(myTransform);
        Destroy(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        parenTransform = mainviewUI.Init.contectsTransform;
        goldStringToNumimage = mainviewUI.Init.GetComponent<StringToNumimage>();
        NGUITools.SetActive(BtnGetGO, false);

    }
    void OnDisable()
    {
        InitializeNoti();
    }

    void InitializeNoti()
    {
        // No notice is spawned unless an update is flagged.
        if (!Global.isUpDateNoti)
        {
            return;
        }
        GameObject Content = Instantiate(NotiPanel) as GameObject;
        Content.transform.parent = parenTransform;//设定父对象
        Content.transform.localPosition = new Vector3(0, 0, -50);
        Content.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 免费剧场抽奖
    /// </summary>
    void FreePrizeDraw()
    {
        Dictionary<long, string> temNumbers = new Dictionary<long, string>();
        foreach (var item in Global.Lotteries.Values)
        {
            // IDs must parse to distinct longs, since Dictionary.Add throws on a repeated key; a
            // malformed ID or probability string throws in Parse.
            long mId = long.Parse(item.ID);
            double mPro = double.Parse(item.Probability);
            elements.Add(new KeyValuePair<long, double>(mId, mPro));
            temNumbers.Add(mId, item.Number);
        }
        //概率求基数转化为大数
        long BaseNumber = 0;

        double[] items = new double[elements.Count];
        int temIndex = 0;
        foreach (var element in elements)
        {
            items[temIndex] = element.Value;
            temIndex++;
        }
        BaseNumber = ToolMethods.GetBaseNumber(items);
        double temCount = 0;
        foreach (var item in elements)
        {
            temCount += item.Value;
        }
        //求出的概率转化为大数
        System.Random randomTag = new System.Random();
        long drawnId = 0;
        long randomNum = ToolMethods.GetRandomNumber(randomTag, 1, BaseNumber);
        long baseCount = 0;
        // Cumulative pick: each share (probability × BaseNumber) is added to a running total, and
        // the first total reaching randomNum wins. Example: probabilities 0.7 and 0.3 with
        // BaseNumber 10 give totals 7 and 10, so randomNum 8 draws the second ID.
        for (int i = 0; i < elements.Count; i++)
        {
            // The cast truncates each share to a whole number before it is added.
            baseCount += (long)((elements[i].Value) * BaseNumber);
            if (randomNum <= baseCount)
            {
                drawnId = elements[i].Key;
                break;
            }
        }
        AwardUiLabel.text = "金币 X [ffff00]" + temNumbers[drawnId] + "[-]";
        // The lottery Number string must be a valid Int32 for Convert.ToInt32; this amount is what
        // Get adds.
        reward = System.Convert.ToInt32( temNumbers[drawnId]);
    }

}
