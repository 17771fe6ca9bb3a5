/*
 * Runs the main menu: Start shows the current role's money and wires each button, and the buttons
 * either load another scene or toggle the quit and challenge windows together with the shared
 * background. The challenge button opens its window when no role is set and otherwise loads
 * 004challengeInterface asynchronously, which is the same load createRoleCallback starts after
 * storing a new role.
 */
using System; 
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class mainInterfaceUI : MonoBehaviour {
    public GameObject QuitBtn;
    public GameObject QuitWinYesBtn;
    public GameObject QuitWinNoBtn;
    public GameObject StartBtn;
    public GameObject ShopBtn;
    public GameObject ChallengeBtn;
    public GameObject SystemBtn;
    public GameObject ChallengeWin;
    public GameObject ChallengeYesBtn;
    public GameObject ChallengeNoBtn;
    public GameObject QuitWin;
    public GameObject backGround;
    public GameObject NameInput;
    public UILabel GoldNum;
    public GlobalMethod MyGlobalMethod;
    string strGold;

	// Use this for initialization
	void Start () {
        // Global.CurrentRole must be set before this scene starts, since its money is read here
        // without a null check.
        GoldNum.text = System.Convert.ToString(Global.CurrentRole.money);
        InitializeBtnEventListener();
        
        // Found after the listeners are wired; none of the handlers read it.
        MyGlobalMethod = GameObject.Find("UI_Script_Control").GetComponent<GlobalMethod>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Replaces the current role with a reloaded one and refreshes the money label from it.
    /// </summary>
    void loadRoleTryCallback(Role mRole)
    {
        Global.CurrentRole = mRole;
        GoldNum.text = System.Convert.ToString(Global.CurrentRole.money);
    }
    #region //添加事件监听
    void InitializeBtnEventListener()
    {
        UIEventListener.Get(QuitBtn).onClick = BtnQuit;
        UIEventListener.Get(QuitWinYesBtn).onClick = YesQuitWinBtn;
        UIEventListener.Get(QuitWinNoBtn).onClick = NoQuitWinBtn;
        UIEventListener.Get(StartBtn).onClick = StartViewBtn;
        UIEventListener.Get(ShopBtn).onClick = ShopViewBtn;
        UIEventListener.Get(ChallengeBtn).onClick = ChallengeViewBtn;
        UIEventListener.Get(SystemBtn).onClick = SystemViewBtn;
        UIEventListener.Get(ChallengeYesBtn).onClick = YesChallengeBtn;
        UIEventListener.Get(ChallengeNoBtn).onClick = NoChallengeBtn;
    }
    #region //退出按钮
    void BtnQuit(GameObject quitBtn)
    {
        NGUITools.SetActive(QuitWin, true);
        NGUITools.SetActive(backGround, true);
    }
    void YesQuitWinBtn(GameObject QuitWinYesBtn)
    {
    }
    void NoQuitWinBtn(GameObject QuitWinNoBtn)
    {
        NGUITools.SetActive(QuitWin, false);
        NGUITools.SetActive(backGround, false);
    }
    #endregion
    #region    //转场到start界面
    void StartViewBtn(GameObject StartBtn)
    {
        Application.LoadLevel("011startGameInterface");
    }
    #endregion
    #region //转场到shop界面
    void ShopViewBtn(GameObject ShopBtn)
    {
        Application.LoadLevel("006shopInterface");
    }
    #endregion
    #region    //转场到challenge界面
    /// <summary>
    /// Without a current role, the challenge window opens over the background instead of the
    /// challenge scene loading.
    /// </summary>
    void ChallengeViewBtn(GameObject ChallengeBtn)
    {
        if (Global.CurrentRole == null)
        {
            NGUITools.SetActive(ChallengeWin, true);
            NGUITools.SetActive(backGround, true);
        }
        else
        {
            StartCoroutine(LoadChallengeInterface());
        }
    }
    void YesChallengeBtn(GameObject ChallengeYesBtn)
    {

        if (Global.CurrentRole == null)
        {
            string mStr = NameInput.GetComponent<UIInput>().label.text;
            if (string.IsNullOrEmpty(mStr))
            {
                mStr = "角色名:" + string.Format("{0}", UnityEngine.SystemInfo.graphicsDeviceID);
            }
        }
        else
        {
            // With a role set, confirming loads the challenge scene directly.
            StartCoroutine(LoadChallengeInterface());
        }
        
    }

    /// <summary>
    /// Adds the new role to Global.RoleList, makes it current, closes the window and background,
    /// then loads the challenge scene.
    /// </summary>
    void createRoleCallback(Role mRole)
    {
	    Global.RoleList.Add(mRole);
	    Global.CurrentRole=mRole;
        NGUITools.SetActive(backGround, false);
        NGUITools.SetActive(ChallengeWin, false);
        StartCoroutine(LoadChallengeInterface());
    }

    void refreshShopCallback(List<Entitys> mList)
    {

    }



    /// <summary>
    /// Loads 004challengeInterface asynchronously; the coroutine ends once the load completes.
    /// </summary>
    private IEnumerator LoadChallengeInterface()
    {

        AsyncOperation async = Application.LoadLevelAsync("004challengeInterface");
        yield return async;

    }



    /// <summary>
    /// Closes the challenge window and background and changes nothing else.
    /// </summary>
    void NoChallengeBtn(GameObject ChallengeNoBtn)
    {
        NGUITools.SetActive(backGround, false);
        NGUITools.SetActive(ChallengeWin, false);
    }
    #endregion
    #region   //转场到系统界面
    void SystemViewBtn(GameObject SystemBtn)
    {
        Application.LoadLevel("015systemInterface");
    }
    #endregion
    #endregion
}
