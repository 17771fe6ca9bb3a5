/*
 * Results screen for the endless mode. Start finds its buttons and labels by child path, updates
 * the role's best distance, gold and action count with this run's values, and shows the records
 * and the current run side by side. Next and Return reload the game scene, and Back goes to the
 * main view.
 */
using System;
using i5;
using I5Core;
using UnityEngine;
using Object = UnityEngine.Object;

public class gameStart_002_Win_Unlimited : MonoBehaviour {

	private GameObject backBtnGameObject;
	private GameObject returnBtnGameObject;
	private GameObject nextBtnGameObject;

	private UILabel maxMeter;
	private UILabel maxGlod;
	private UILabel maxAction;
	private UILabel mMeter;
	private UILabel mGlod;
	private UILabel mAction;

	// Use this for initialization
	void Start () {
		backBtnGameObject = transform.FindChild ("002_Btn_Back").gameObject;
		returnBtnGameObject = transform.FindChild("003_Btn_Return").gameObject;
		nextBtnGameObject = transform.FindChild("004_Btn_Next").gameObject;

		UIEventListener.Get (backBtnGameObject).onClick = BackBtn;
		UIEventListener.Get (returnBtnGameObject).onClick = ReturnBtn;
		UIEventListener.Get (nextBtnGameObject).onClick = NextBtn;

		maxMeter = transform.FindChild("005_Labels/001_Top/001_Meter").GetComponent<UILabel>();
		maxGlod = transform.FindChild("005_Labels/001_Top/002_Gold").GetComponent<UILabel>();
		maxAction = transform.FindChild("005_Labels/001_Top/003_Action").GetComponent<UILabel>();
		mMeter = transform.FindChild("005_Labels/002_Now/001_Meter").GetComponent<UILabel>();
		mGlod = transform.FindChild("005_Labels/002_Now/002_Gold").GetComponent<UILabel>();
		mAction = transform.FindChild("005_Labels/002_Now/003_Action").GetComponent<UILabel>();


		// Each record is kept as a string. An empty record counts as "0", the larger of record and
		// run is kept, and it is written back without decimals, so record "120" with run 135.6
		// gives "136".
		Global.unlimitedMeter = Global.distance;
		if(string.IsNullOrEmpty(Global.CurrentRole.maxMeter))
			Global.CurrentRole.maxMeter = "0";
		var bestMeter = Convert.ToSingle(Global.CurrentRole.maxMeter);
        bestMeter = bestMeter < Global.unlimitedMeter ? Global.unlimitedMeter : bestMeter;
		Global.CurrentRole.maxMeter = bestMeter.ToString("F0");
		maxMeter.text = Global.CurrentRole.maxMeter + " m";
		
		if(string.IsNullOrEmpty(Global.CurrentRole.maxGold))
			Global.CurrentRole.maxGold = "0";
		var bestGold = Convert.ToInt32(Global.CurrentRole.maxGold);
	    bestGold = bestGold < Global.playingGlod ? Global.playingGlod : bestGold;
		Global.CurrentRole.maxGold = bestGold.ToString("F0");
		maxGlod.text = Global.CurrentRole.maxGold;  
		
		if(string.IsNullOrEmpty(Global.CurrentRole.maxAction))
			Global.CurrentRole.maxAction = "0";
		var bestAction = Convert.ToInt32(Global.CurrentRole.maxAction);
        bestAction = bestAction < Global.unlimitedAction ? Global.unlimitedAction : bestAction;
		Global.CurrentRole.maxAction = bestAction.ToString("F0");
		maxAction.text = Global.CurrentRole.maxAction;  																   

		// The current row shows this run's own values, while the top row shows the records just
		// updated.
		mMeter.text = Global.unlimitedMeter.ToString("F0") + " m";
		mGlod.text = Global.playingGlod.ToString();
		mAction.text = Global.unlimitedAction.ToString();
	}

	private void NextBtn(GameObject go){
		AudioController.Play("24001");

		// Raises the level index only while it is below the length of Global.strLevels minus 2, so
		// it tops out at that length minus 2. The game scene reloads either way.
		if (Global.noLevel < Global.strLevels.Length - 2)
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
