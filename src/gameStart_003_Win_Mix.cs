/*
 * Results screen for the mixed mode. Start finds its buttons and labels by child path, merges this
 * run into the role's numeric records and shows the records and current values side by side. Next
 * and Return reload the game scene, and Back goes to the main view.
 */
using i5;
using I5Core;
using UnityEngine;
using Object = UnityEngine.Object;

public class gameStart_003_Win_Mix : MonoBehaviour {

	private GameObject backBtnGameObject;
	private GameObject returnBtnGameObject;
	private GameObject nextBtnGameObject;

	private UILabel mixMaxMeter;
	private UILabel mixMaxGold;
	private UILabel mixMaxAction;
	private UILabel mixTime;
	private UILabel mMixMeter;
	private UILabel mMixGold;
	private UILabel mMixAction;
	private UILabel mMixTime;

	void Start () {
		backBtnGameObject = transform.FindChild ("002_Btn_Back").gameObject;
		returnBtnGameObject = transform.FindChild("003_Btn_Return").gameObject;
		nextBtnGameObject = transform.FindChild("004_Btn_Next").gameObject;

		UIEventListener.Get (backBtnGameObject).onClick = BackBtn;
		UIEventListener.Get (returnBtnGameObject).onClick = ReturnBtn;
		UIEventListener.Get (nextBtnGameObject).onClick = NextBtn;
		
		mixMaxMeter = transform.FindChild("005_Labels/001_Top/001_Meter").GetComponent<UILabel>();
		mixMaxGold = transform.FindChild("005_Labels/001_Top/002_Gold").GetComponent<UILabel>();
		mixMaxAction = transform.FindChild("005_Labels/001_Top/003_Action").GetComponent<UILabel>();
		mixTime = transform.FindChild("005_Labels/001_Top/004_Time").GetComponent<UILabel>();
		mMixMeter = transform.FindChild("005_Labels/002_Now/001_Meter").GetComponent<UILabel>();
		mMixGold = transform.FindChild("005_Labels/002_Now/002_Gold").GetComponent<UILabel>();
		mMixAction = transform.FindChild("005_Labels/002_Now/003_Action").GetComponent<UILabel>();
		mMixTime = transform.FindChild("005_Labels/002_Now/004_Time").GetComponent<UILabel>();

        // Meter, gold and action keep the higher of record and run, so a record of 300 with a run
        // of 250 stays 300.
        Global.CurrentRole.mixMaxMeter = Global.CurrentRole.mixMaxMeter > Global.mixMeter ? Global.CurrentRole.mixMaxMeter : Global.mixMeter;
        mixMaxMeter.text = Global.CurrentRole.mixMaxMeter.ToString("F0") + " m";

        Global.CurrentRole.mixMaxGlod = Global.CurrentRole.mixMaxGlod > Global.playingGlod ? Global.CurrentRole.mixMaxGlod : Global.playingGlod;
		mixMaxGold.text = Global.CurrentRole.mixMaxGlod.ToString();

        Global.CurrentRole.mixMaxAction = Global.CurrentRole.mixMaxAction > Global.mixAction ? Global.CurrentRole.mixMaxAction : Global.mixAction;
		mixMaxAction.text = Global.CurrentRole.mixMaxAction.ToString();

        // For time, lower is better. A stored 0 means no time yet, so the run's time is taken.
        Global.CurrentRole.mixTime = Global.CurrentRole.mixTime > 0 && Global.CurrentRole.mixTime < Global.mixTime ? Global.CurrentRole.mixTime : Global.mixTime;
        // After the time merge, a record of 95 with a run of 80 becomes 80, and a record of 70
        // with a run of 80 stays 70. The label shows the result without decimals.
        mixTime.text = Global.CurrentRole.mixTime.ToString("F0");

        // The current meter label shows Global.distance, while the record above is compared
        // against Global.mixMeter.
        mMixMeter.text = Global.distance.ToString("F0");
		mMixGold.text = Global.playingGlod.ToString();
		mMixAction.text = Global.mixAction.ToString();
        mMixTime.text = Global.mixTime.ToString("F0");
	}

	private void NextBtn(GameObject go){
		AudioController.Play("24001");

		// The level index may rise up to the length of Global.strLevels minus 1, one more step
		// than on the endless screen. The game scene reloads either way.
		if (Global.noLevel < Global.strLevels.Length - 1)
		{
			Global.noLevel++;
		}

        Application.LoadLevel ("014gameStart");
	}
	
	private void ReturnBtn(GameObject go){
		AudioController.Play("24001");

        // Replays by reloading the game scene with the level index unchanged.
        Application.LoadLevel ("014gameStart");
	}
	
	private void BackBtn(GameObject go){
		AudioController.Play("24001");

        Application.LoadLevel ("03mainView");
	}
}
