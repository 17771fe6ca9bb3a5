/*
 * Shows the result screen after a won level and sends the player onward. Start reads the run's
 * results from Global, fills the labels and the gold number image, picks a random tip sprite by
 * star count and reveals one star animation every half second; when each animation completes, its
 * star sprite is swapped. The Back, Return and Next handlers only record a choice, raise
 * _isClickBtn and show a loading view. Update carries out that choice once Global.WinScoringNum
 * reaches 1 and then resets it to 0. Next moves Global's level index, group, custom id and scene
 * on through the Levels table.
 */
using System;
using System.Collections;
using i5;
using I5Core;
using Spine;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class gameStart_001_Win_Scoring : MonoBehaviour
{
    public GameObject BackBtnGameObject;
    public GameObject ReturnBtnGameObject;
    public GameObject NextBtnGameObject;
    public GameObject ShareBtnGameObject;

    public GameObject btnLotttery;

    /// <summary>
    /// Star slots in display order; entries 0 to 2 are set to the "star" sprite when the matching
    /// entry of StarAnimations completes.
    /// </summary>
    public UISprite[] StarSprites;

    /// <summary>
    /// Needs at least three entries, and at least Global.starNum of them, since ActviteStars
    /// indexes one entry per earned star.
    /// </summary>
    public SkeletonAnimation[] StarAnimations;

    public UILabel PowerLabel;

    public UILabel MeterLabel;

    public UILabel ActionLabel;

    public UILabel CurrentLevel;

    public UISprite TipUiSprite;

    private StringToNumimage _mStringToNumimage;

    private GlobalMethod _mGlobalMethod;

    private int _goldNum;

    private float _time;

    private int _totalGold;

    private int _tempGold;

    /// <summary>
    /// Set by the first button click and never cleared here, so later clicks are ignored while
    /// Update keeps polling Global.WinScoringNum.
    /// </summary>
    private bool _isClickBtn;

    private bool _waitAllSave;

    /// <summary>
    /// The choice Update should carry out; it stays Idle until a button handler sets it.
    /// </summary>
    private BtnEnum _btnEnum;

    public GameObject Tips;

    private enum BtnEnum
    {
        Idle,

        BackBtn,

        ReturnBtn,

        NextBtn
    }

    /// <summary>
    /// The stages in play order. Column 0 is the name copied to Global.LevelName, and column 1 is
    /// the scene name matched against Global.SceneName when Next moves to the following row.
    /// </summary>
    private string[,] Levels = new string[,]
    {
        {"1 — 1", "Parkour1.1"},
        {"1 — 2", "Parkour1.3"},
        {"1 — 3", "Parkour1.6"},
        {"2 — 1", "Parkour2.2"},
        {"2 — 2", "Parkour2.4"},
        {"2 — 3", "Parkour2.6"},
        {"3 — 1", "Parkour3.2"},
        {"3 — 2", "Parkour3.5"},
        {"3 — 3", "Parkour3.6"},
        {"4 — 1", "Parkour4.4"},
        {"4 — 2", "Parkour4.5"},
        {"4 — 3", "Parkour4.6"},
        {"5 — 1", "Parkour5.1"},
        {"5 — 2", "Parkour5.2"},
        {"5 — 3", "Parkour5.3"}
    };

    private void Awake()
    {
        UIEventListener.Get(BackBtnGameObject).onClick = BackBtn;
        UIEventListener.Get(ReturnBtnGameObject).onClick = ReturnBtn;
        UIEventListener.Get(NextBtnGameObject).onClick = NextBtn;
        UIEventListener.Get(ShareBtnGameObject).onClick = ShareBtn;

        UIEventListener.Get(btnLotttery).onClick = OnLottery;

        _mStringToNumimage = GetComponent<StringToNumimage>();
        _mGlobalMethod = GetComponent<GlobalMethod>();
    }

    private void ShareBtn(GameObject go)
    {
        var mg = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
        if (mg)
        {
            // Runs only when the camera object carries a gunshiTest component.
            StartCoroutine(mg.ShareSina());
        }
    }

    private void OnLottery(GameObject go)
    {
        var mg = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
        // Starts an order through the same gunshiTest component that sharing uses.
        mg.Order("PAYCODE_PLACEHOLDER");
    }

    private void Start()
    {
        _goldNum = Global.playingGlod;
        // The gold shown is the gold picked up in the run plus Global.RewardGold, so 40 picked up
        // with a reward of 10 shows 50.
        _totalGold = _goldNum + Global.RewardGold;
        // The completion handlers are subscribed before the animations are hidden and later shown
        // one by one.
        CompleteStarAnimation();

        // Hides every star animation so ActviteStars can reveal them one at a time.
        for (var i = 0; i < StarAnimations.Length; i++)
        {
            NGUITools.SetActive(StarAnimations[i].gameObject, false);
        }

        var temp = string.Empty;
        // Random.Range with integers excludes its upper bound. With fewer than three stars it
        // draws 1 or 2, and with three stars it draws 1, 2 or 3; each value picks one tip sprite.
        if (Global.starNum != 3)
        {
            var value = Random.Range(1, 3);
            if (value == 1)
                temp = "zaijiabajin";
            else if (value == 2)
                temp = "manxingdajiang";
        }
        else
        {
            var value = Random.Range(1, 4);
            if (value == 1)
                temp = "ganzaijiyidianma";
            else if (value == 2)
                temp = "wodeshengyayipianwuhui";
            else if (value == 3)
                temp = "zaoshuizaoqi";
            else
                temp = "zaoshuizaoqi";
        }

        TipUiSprite.spriteName = temp;
        // Resizes the widget to fit whichever tip image was picked.
        TipUiSprite.MakePixelPerfect();

        _mStringToNumimage.SetNumToImage(_totalGold.ToString());

        PowerLabel.text = "剩余血量:    " + Global.power;
        MeterLabel.text = "完成路程:    " + Global.distance.ToString("F0") + " m";
        ActionLabel.text = "完成动作:    " + Global.ActionCompleteNum;
        CurrentLevel.text = "—— 当前关卡:    " + Global.LevelName + " ——";
        // With no stars the screen stops here: there is no star reveal and no tip fade, and the
        // Next button stays visible.
        if (Global.starNum.Equals(0))
        {
            return;
        }

        StartCoroutine(ActviteStars());
        // Fades Tips in over half a second, then out over one second.
        TweenAlpha.Begin(Tips, .5f, 1).onFinished = delegate { TweenAlpha.Begin(Tips, 1f, 0); };
        // Index 14 is the last row of Levels, so there is no next level to offer.
        if (Global.noLevel.Equals(14))
        {
            NGUITools.SetActive(NextBtnGameObject, false);
        }
    }

    private void Update()
    {
        // Update does nothing until a button was clicked and Global.WinScoringNum is at least 1.
        // Each branch resets the counter to 0, so a choice runs once for each time the counter is
        // raised.
        if (!_isClickBtn)
        {
            return;
        }
        if (Global.WinScoringNum < 1)
        {
            return;
        }
        switch (_btnEnum)
        {
            case BtnEnum.Idle:
                break;
            case BtnEnum.BackBtn:
                Global.WinScoringNum = 0;
                // The level index decides which return flag is set: 5, 11 or 17 sets returnLevel,
                // and any other index sets returnCustom and clears returnLevel.
                if (Global.noLevel.Equals(5) || Global.noLevel.Equals(11) || Global.noLevel.Equals(17))
                {
                    Global.returnLevel = true;
                }
                else
                {
                    Global.returnCustom = true;
                    Global.returnLevel = false;
                }
                // Adds one power to the current role. The main view loads only in the callback,
                // after the new power value returned as a string is stored on Global.CurrentRole.
                var mConfig = new AddPowerConfig();
                mConfig.RoleID = Global.CurrentRole._id;
                mConfig.PowerNum = 1;
                _mGlobalMethod.AddPower(mConfig, s =>
                {
                    Global.CurrentRole.power = Convert.ToInt32(s);
                    Application.LoadLevelAsync("03mainView");
                });
                break;
            case BtnEnum.ReturnBtn:
                Global.WinScoringNum = 0;
                if (Global.CurrentRole.power > 0)
                {
                    Application.LoadLevelAsync("005buyAction");
                }
                else
                {
                    Application.LoadLevelAsync("03mainView");
                }
                break;
            case BtnEnum.NextBtn:
                Global.WinScoringNum = 0;
                // Indexes 2, 5, 8 and 11 are the third level of groups 1 to 4. Finishing one of
                // them returns to the main view with returnLevel set instead of starting the next
                // group.
                if (Global.noLevel.Equals(2) || Global.noLevel.Equals(5) || Global.noLevel.Equals(8) || Global.noLevel.Equals(11))
                {
                    Global.returnLevel = true;
                    Application.LoadLevelAsync("03mainView");
                }
                else if (Global.noLevel < Global.strLevels.Length)
                {
                    // This branch runs only while the index is below the length of
                    // Global.strLevels; at or above it, nothing is loaded.
                    Global.noLevel++;
                    // Maps the new noLevel to a group number: 0–2 is 1, 3–5 is 2, 6–8 is 3, 9–11
                    // is 4 and 12–14 is 5.
                    if (Global.noLevel >= 0 && Global.noLevel < 3)
                    {
                        Global.levels = 1;
                    }
                    else if (Global.noLevel >= 3 && Global.noLevel < 6)
                    {
                        Global.levels = 2;
                    }
                    else if (Global.noLevel >= 6 && Global.noLevel < 9)
                    {
                        Global.levels = 3;
                    }
                    else if (Global.noLevel >= 9 && Global.noLevel < 12)
                    {
                        Global.levels = 4;
                    }
                    else if (Global.noLevel >= 12 && Global.noLevel < 15)
                    {
                        Global.levels = 5;
                    }
                    // customId is a numeric string raised by one, so "11101" becomes "11102".
                    var id = Convert.ToInt32(Global.customId);
                    id++;
                    Global.customId = id.ToString();
                    // Finds the current scene in rows 0 to 13 and moves to the following row.
                    // Stopping at 13 keeps i + 1 within the 15 rows, and an unknown scene leaves
                    // both names unchanged.
                    for (var i = 0; i < 14; i++)
                    {
                        if (Levels[i, 1] == Global.SceneName)
                        {
                            Global.LevelName = Levels[i + 1, 0];
                            Global.SceneName = Levels[i + 1, 1];
                            break;
                        }
                    }
                    // A player with power left goes to the buy scene before the next level;
                    // otherwise they go to the main view.
                    if (Global.CurrentRole.power > 0)
                    {
                        Application.LoadLevelAsync("005buyAction");
                    }
                    else
                    {
                        Application.LoadLevelAsync("03mainView");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Reveals one star per Global.starNum, half a second apart; for two stars, entry 0 shows at
    /// once and entry 1 after 0.5 seconds.
    /// </summary>
    private IEnumerator ActviteStars()
    {
        var i = 0;
        int n = Global.starNum;
        while (i < n)
        {
            NGUITools.SetActive(StarAnimations[i].gameObject, true);
            yield return new WaitForSeconds(0.5f);
            i++;
        }
    }

    /// <summary>
    /// All three button handlers share one pattern: play the click sound, ignore the click if a
    /// choice is already made, show loading, then record the choice for Update.
    /// </summary>
    private void NextBtn(GameObject go)
    {
        AudioController.Play("24001");
        if (_isClickBtn)
        {
            return;
        }
        _isClickBtn = true;
        _mGlobalMethod.CreateLoading(transform);
        // Level index 99 skips the normal flow: it resets Global to the first level, row 0 of
        // Levels and custom id "11101", then loads the buy scene at once.
        if (Global.noLevel.Equals(99))
        {
            Global.noLevel = 0;
            Global.levels = 1;
            Global.customId = "11101";
            Global.LevelName = "1 — 1";
            Global.SceneName = "Parkour1.1";
            Application.LoadLevel("005buyAction");
        }
        _btnEnum = BtnEnum.NextBtn;
    }

    private void ReturnBtn(GameObject go)
    {
        AudioController.Play("24001");
        if (_isClickBtn)
        {
            return;
        }
        _isClickBtn = true;
        _mGlobalMethod.CreateLoading(transform);
        // Level index 99 goes straight to the buy scene.
        if (Global.noLevel.Equals(99))
        {
            Application.LoadLevel("005buyAction");
        }
        _btnEnum = BtnEnum.ReturnBtn;
    }

    private void BackBtn(GameObject go)
    {
        AudioController.Play("24001");
        if (_isClickBtn)
        {
            return;
        }
        _isClickBtn = true;
        _mGlobalMethod.CreateLoading(transform);
        // For level index 99 both return flags are cleared. The first time, with no "shouchong"
        // key, the key is stored, gameStartUI shows its panel and this screen closes without
        // recording a choice; on later visits the main view is loaded.
        if (Global.noLevel.Equals(99))
        {
            Global.returnCustom = false;
            Global.returnLevel = false;
            if (PlayerPrefs.HasKey("shouchong"))
            {
                Application.LoadLevel("03mainView");
                Destroy(gameObject);
            }
            else
            {
                PlayerPrefs.SetInt("shouchong", 1);
                gameStartUI.Init.ShowShouchong();
                Destroy(gameObject);
                return;
            }
        }
        _btnEnum = BtnEnum.BackBtn;
    }

    private void CompleteStarAnimation()
    {
        // Needs at least three entries in both StarAnimations and StarSprites; each handler marks
        // only its own star.
        StarAnimations[0].state.Complete += CompleteOne;
        StarAnimations[1].state.Complete += CompleteTwo;
        StarAnimations[2].state.Complete += CompleteThree;
    }

    private void CompleteOne(object sender, CompleteArgs e)
    {
        StarSprites[0].spriteName = "star";
    }

    private void CompleteTwo(object sender, CompleteArgs e)
    {
        StarSprites[1].spriteName = "star";
    }

    private void CompleteThree(object sender, CompleteArgs e)
    {
        StarSprites[2].spriteName = "star";
    }
}
