/*
 * Runs the in-level HUD. On start it wires the pause and completion buttons, clears the shared
 * Global.isOver flag and additively loads the level picked by Global.noLevel on top of this scene.
 * Each frame it shows the completion window and freezes time once Global.isOver is nonzero, and it
 * fills the timer bar with the ratio of Global.timer to its value at start. Pausing and resuming
 * go through Time.timeScale, so every exit button sets it back to 1 before loading the main view
 * scene.
 */
using UnityEngine;



public class playingInterfaceUI : MonoBehaviour
{

    // 暂停按钮
    public GameObject StopBtn           = null;
    // 暂停窗口继续游戏按钮
    public GameObject StopContinueBtn   = null;
    // 暂停窗口返回按钮
    public GameObject StopBackBtn       = null;
    // 完成窗口返回按钮
    public GameObject CompleteBackBtn   = null;
    // 完成窗口下一个按钮
    public GameObject CompleteNextBtn   = null;
    // 暂停窗口
    public GameObject StopWin           = null;
    // 完成窗口
    public GameObject CompleteWin       = null;

	// 计时器
	UISlider timer					=null;
	// 计时
	float mTimer					=0.0f;

	void Start ()
    {
        // GameObject.Find returns null when no object has this exact name, and the GetComponent
        // call on it then throws.
        timer = GameObject.Find("010_Progress Bar_Timer").GetComponent<UISlider>();

        UIEventListener.Get		(StopBtn).onClick	    = BtnStop;
        UIEventListener.Get		(StopContinueBtn).onClick= BtnStopContinue;
        UIEventListener.Get		(StopBackBtn).onClick	= BtnStopBack;
        UIEventListener.Get		(CompleteBackBtn).onClick= BtnCompleteBack;
        UIEventListener.Get		(CompleteNextBtn).onClick= BtnCompleteNext;

        // Cleared before the level loads, so a nonzero value left from an earlier round does not
        // open the completion window on the first frame.
        Global.isOver           = 0;

        // The additive load keeps this UI in place while the level's objects are added, and
        // Global.noLevel must be a valid index into Global.strLevels.
        Application.LoadLevelAdditive(Global.strLevels[Global.noLevel]);
		

		// Captured once as the full duration that Update divides by.
		mTimer = Global.timer;
	
	}

	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            Global.isOver = 1;
        }

        // Checked every frame, so time stays frozen and the window stays shown until a button
        // loads another scene.
        if (Global.isOver != 0)
        {
            Time.timeScale = 0;
            NGUITools.SetActive(CompleteWin, true);
		
        }

		// With a start value of 60 and 15 left, the bar sits at 0.25.
		timer.sliderValue = Global.timer/mTimer;
	}

	/// <summary>
	/// 暂停按钮
	/// </summary>
	/// <param name="stopBtn"></param>
	void BtnStop (GameObject stopBtn)
	{
		Time.timeScale = 0;
		NGUITools.SetActive(StopWin, true);
	}

	/// <summary>
	/// 跳枪暂停继续
	/// </summary>
	/// <param name="stopContinueBtn"></param>
    void BtnStopContinue(GameObject stopContinueBtn)
	{
		NGUITools.SetActive(StopWin, false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// 暂停返回
	/// </summary>
	/// <param name="stopBackBtn"></param>
    void BtnStopBack (GameObject stopBackBtn)
	{
        

		// Time.timeScale is global and outlives the scene, so it is reset before loading or the
		// next scene would start frozen.
		Time.timeScale = 1;
        Application.LoadLevel("03mainView");
	}

	/// <summary>
	/// 跳枪结果返回
	/// </summary>
	/// <param name="completeBackBtn"></param>
	void BtnCompleteBack (GameObject completeBackBtn)
	{
		Time.timeScale = 1;
		Application.LoadLevel("03mainView");
	}

	/// <summary>
	/// 跳枪的下一个
	/// </summary>
	/// <param name="completeNextBtn"></param>
    void BtnCompleteNext (GameObject completeNextBtn)
	{
		// All three exit buttons restore time and load the same main view scene.
		Time.timeScale = 1;

		Application.LoadLevel("03mainView");
	}
}
