/*
 * Quit confirmation. No calls pause() on the runner when time is scaled below 1 and closes the
 * window. Yes blocks repeat clicks, saves the results and shows a loading view. Outside gameStyle
 * 3 it saves gold directly; in gameStyle 3 it first posts the distance as the challenge score and
 * saves gold from that callback. SaveGoldCallback ends the chain by loading the main view.
 */
using UnityEngine;
using i5;
using I5Core;
using System;
using Object = UnityEngine.Object;

public class gameStart_002_Win_Quit : MonoBehaviour {

	public GameObject yesBtnGameObject;
	public GameObject noBtnGameObject;
	private GlobalMethod mGlobalMethod;
	/// <summary>
	/// Raised by the first Yes click and cleared only in the save callbacks, so a second click
	/// during the save does nothing.
	/// </summary>
	private bool buttonActivate;

	void Start () {
		mGlobalMethod = GetComponent<GlobalMethod>();


		UIEventListener.Get (yesBtnGameObject).onClick = YesBtn;
		UIEventListener.Get (noBtnGameObject).onClick = NoBtn;

	}

	private void NoBtn(GameObject go){
		Debug.Log ("Global.gameStyle: " + Global.gameStyle);

		AudioController.Play("24001");

		if (Time.timeScale < 1) {
			GameObject.Find ("Ren").GetComponent<Parkour> ().pause ();
		}

		Destroy(gameObject);

	}

	private void YesBtn(GameObject go){
		AudioController.Play("24001");
		if(buttonActivate)
		{
			return;
		}
		buttonActivate = true;
		// For level index 99, a stored "firstloading" of 0 is set to 1 and Global.LoadOnce is set
		// to 1; without the key, nothing changes.
		if (Global.noLevel.Equals (99) && PlayerPrefs.HasKey ("firstloading")) {

			if (PlayerPrefs.GetInt ("firstloading").Equals (0)) {
				PlayerPrefs.SetInt ("firstloading", 1);
				Global.LoadOnce = 1;
			}
		}
		if (Time.timeScale < 1) {
			GameObject.Find ("Ren").GetComponent<Parkour> ().pause ();
		}
		if (Global.gameStyle != 3)
			SaveGold ();
		else
			SaveChallengeScore ();
		mGlobalMethod.CreateLoading (transform);
	}

	//存储金币结果返回
	private void SaveGoldCallback(Role mRole){

		if(Global.CurrentRole.owner.Equals(mRole.owner)) {
			Global.CurrentRole = mRole;
		}
		buttonActivate = false;
		Application.LoadLevel ("03mainView");
	}

	private void SaveChallengeScore() { 

		// If the current role started the challenge, the distance goes into BeginScore; otherwise
		// it goes into EndScore. In both cases mId carries that side's id.
		if (Global.beginChallenge.BeginId.Equals(Global.CurrentRole._id))
		{
			Global.beginChallenge.BeginScore = Convert.ToInt32(Global.distance);
			Global.beginChallenge.mId = Global.beginChallenge.BeginId;
		}
		else
		{
			Global.beginChallenge.EndScore = Convert.ToInt32(Global.distance);
			Global.beginChallenge.mId = Global.beginChallenge.EndId;
		}
		mGlobalMethod.ChallengeResult (Global.beginChallenge, ChallengeResultCallback);


	}

	
	private void ChallengeResultCallback(Role mRole){

		Debug.Log(Global.CurrentRole.owner + ":" + mRole.owner);
		// The returned role replaces the current one only when it belongs to the current owner.
		// Gold is saved either way, and its callback goes on to the main view.
		if(Global.CurrentRole.owner.Equals(mRole.owner))
		{
			Global.CurrentRole = mRole;
		}
		SaveGold();    						//挑战赛中 存储金币
		
	}
	
	private void SaveGold() {														//存储金币

		// Sends the role's money and star count as they stand on Global.CurrentRole.
		var mConfig = new SaveGoldConfig ()
		{
			Num = Global.CurrentRole.money,
			RoleId = Global.CurrentRole._id,
			starNum = Global.CurrentRole.starNum
		};
		mGlobalMethod.SaveGold (mConfig, SaveGoldCallback);
	}

	#region  完结成就领取


	/// <summary>
	/// Sends fixed achievement ids in three slots and "0" in a fourth, each with number 0, plus the
	/// role's completed list, money and stars. Its callback replaces Global.CurrentRole without
	/// comparing owners and loads the main view.
	/// </summary>
	private void newSaveGold ( ) {
		
		var mConfig = new FinshCostomConfig(); 

		mConfig.RoleId								=	Global.CurrentRole._id;

		mConfig._id										=	"13304";
        mConfig.AchievementId						=	"13304"; 
		mConfig.Number								=	0;
		
		mConfig._id2									= 	"12104";
		mConfig.AchievementId2							=	"12104"; 
		mConfig.Number2								=	0;
		
		mConfig._id3									=	"13101";
		mConfig.AchievementId3							=	"13101"; 
		mConfig.Number3								=	0;
		
		mConfig._id4						 			=	"0";
		mConfig.AchievementId4							=	"0"; 
		mConfig.Number4								=	0;
	
		mConfig.completeList 				= 	Global.CurrentRole.completeList;
		mConfig.Num 					= 	Global.CurrentRole.money;
		mConfig.starNum 					= 	Global.CurrentRole.starNum;
		mGlobalMethod.SaveFinshCostomConfig (mConfig, SaveFinshCostomConfigCallback);
	}

	private void SaveFinshCostomConfigCallback(Role mRole){

		Global.CurrentRole = mRole;
		buttonActivate = false;
        Application.LoadLevel ("03mainView");
	}
	
	#endregion
	
}
