/*
 * Offers a revive. Awake registers the single instance and finds the runner, the order component
 * and the result panel. Yes places a "Resurgence" order, while No replaces this window with the
 * not-complete window. SetResurgence, reached through Instance, clears Global.isOver, turns off
 * saving in gameStartUI, revives the runner and closes the window.
 */
using i5;
using I5Core;
using UnityEngine;
using Object = UnityEngine.Object;

public class gameStart_002_Win_Resurgence : MonoBehaviour {

    public GameObject[] Tips;

	public GameObject NoCompletePrefab;
	public GameObject yesBtnGameObject;
	public GameObject NoBtnGameObject;
	public StringToNumimage MStringToNumimage;

	private GlobalMethod mGlobalMethod;
	private Transform panelTransform;

	private Parkour mParkour;

	private gameStartUI mGameStartUi;

	public int[] Diamond;

	public UILabel Labels;
	private int timer;
	private bool mState;

	private int costDiamond;

	private gunshiTest mGunshiTest;

	/// <summary>
	/// Set in each Awake, so Instance points at the most recently created window.
	/// </summary>
	private static gameStart_002_Win_Resurgence instance;

	public static gameStart_002_Win_Resurgence Instance
	{
    	get
		{
	    	return instance;
		}
	}

	//初始化
	void Awake () {
		instance = this;
		mGlobalMethod = GetComponent<GlobalMethod>();
		panelTransform = GameObject.Find("004_Win_Complete").transform;

		mParkour = GameObject.Find("Ren").GetComponent<Parkour>();
		mGunshiTest = GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
		mGameStartUi = gameStartUI.Init;
	}

	void Start () {
		Initialization ();
	}


	private void Initialization () {
		UIEventListener.Get(yesBtnGameObject).onClick = YesBtn;
		UIEventListener.Get(NoBtnGameObject).onClick = NoBtn;
		timer = 3;
		// mState is true only when the run ended with zero power.
		mState = Global.power == 0;
		SetLabel(mState);
	}
	
	
	/// <summary>
	/// Ignores state and always shows 2 through the number image.
	/// </summary>
	private void SetLabel(bool state)
	{
		MStringToNumimage.SetNumToImage (2.ToString ());	
	}

	private void YesBtn(GameObject go){
		AudioController.Play("24001");

		mGunshiTest.Order ("Resurgence");
	}

	private void NoBtn(GameObject go){
		AudioController.Play("24001");
		InstanceNoComplete ();
		Destroy (gameObject);
	}

	private void InstanceNoComplete () {
		var child = Instantiate (NoCompletePrefab) as GameObject;
		child.transform.parent = panelTransform;
		// Places the new window at z -60 under 004_Win_Complete, at unit scale.
		child.transform.localPosition = new Vector3 (0, 0, -60);
		child.transform.localScale = Vector3.one;
	}

	public void SetResurgence () {

		Global.isOver = 0;
		mGameStartUi.SetIsSave (false);
		mParkour.Resurgence();
		Destroy (gameObject);
	}

}
