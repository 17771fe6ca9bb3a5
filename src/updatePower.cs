/*
 * Keeps stamina regeneration and its countdown text running across scenes. On start it compares
 * the saved "LastTime" with now and grants one point per ten whole minutes away, then every 1200
 * seconds asks for one more point while power is below 15 and the role has a name. Update shows
 * the minutes and seconds left in Global.DaoShuShiJian while startState is set and clears it when
 * power reaches 15. AddPowerBack writes the returned power into Global.CurrentRole, and a
 * five-second repeat raises Global.canUpdateRequestList.
 */
using UnityEngine;
using mainViewGuild;
using System;
public class updatePower : MonoBehaviour {
	gunshiTest mGunshiTest;
	System.DateTime oldDateTime;
	GlobalMethod gm;
	AddPowerConfig apc;
	float returnTime=1200f;
	bool startState=false;
	

	void Start () {
				// Kept alive across scene loads so the repeating invokes go on running.
				DontDestroyOnLoad(gameObject);
				gm = GetComponent<GlobalMethod> ();
				apc = new AddPowerConfig ();

		if (!PlayerPrefs.HasKey ("LastTime")) {
			// On the first run the current time is saved, so the gap computed below is close to
			// zero.
			PlayerPrefs.SetString ("LastTime",DateTime.Now.ToString());
		}
		oldDateTime  =System.DateTime.Parse(PlayerPrefs.GetString ("LastTime"));
		
		if (!oldDateTime.Equals(System.DateTime.Now))
		{
			SetPower();
		}
    // The first tick comes after 1200 s, matching the 1200 s countdown and its "20:00" text.
    InvokeRepeating("UpdateTime", 1200f, 1200f);
		if(Global.CurrentRole.power>=15||Global.CurrentRole.name==null){
				startState=false;
				returnTime=1200f;
				Global.DaoShuShiJian=string.Empty;
		}else{
				returnTime=1200f;
				startState=true;//开始倒数
				Global.DaoShuShiJian="20:00";
		}

		
		// This repeat only raises the flag and never clears it.
		InvokeRepeating ("UpdateRequestList", 0.1f, 5);
	}
	
	void UpdateTime(){
		if(!string.IsNullOrEmpty (Global.CurrentRole.name)&&Global.CurrentRole.power<15){
			

			returnTime=1200f;
			apc.RoleID=Global.CurrentRole._id;
			apc.PowerNum=1;
			gm.AddPower(apc,AddPowerBack);
			// Checked straight after the request, before AddPowerBack has updated power, so it
			// uses the old value.
			if(Global.CurrentRole.power>=15){
				returnTime=1200f;
				startState=false;
				Global.DaoShuShiJian=string.Empty;
			}else{
			startState=true;//开始倒数
		}
		}else{
			startState=false;
			Global.DaoShuShiJian=string.Empty;
		}
	}
	//获得体力
	void AddPowerBack(string  ap){
		Global.CurrentRole.power=System.Convert.ToInt32(ap);
		if(Global.CurrentRole.power>=15){
			startState=false;
			Global.DaoShuShiJian=string.Empty;
		}
	}


	void UpdateChallengeList()
	{
		if (!Global.canUpdateChallengeList)
		{
			Global.canUpdateChallengeList = true;
		}
	}

	void UpdateRequestList()
	{
		if (!Global.canUpdateRequestList)
		{
			Global.canUpdateRequestList = true;
		}
	}

	void Update () {
        if (Global.CurrentRole.power >= 15 && startState == true)
        {
            startState = false;
            returnTime = 1200f;
            Global.DaoShuShiJian = string.Empty;
        }

        if (startState == true)
        {
            Global.DaoShuShiJian = ReturnTime();
        }
        else
        {
		 if (Global.CurrentRole.power < 15 && Global.CurrentRole.name != null)
            {
				startState = true;
			}
		}
	}
	
	string ReturnTime(){
		returnTime -= Time.deltaTime;
		// Convert.ToInt32 rounds to the nearest integer, so 754.6 s becomes 755, giving 12 minutes
		// and 35 seconds and the text "12 : 35"; a seconds value of 5 is padded to "05".
		int totalSeconds = System.Convert.ToInt32(returnTime);
		int minutes = totalSeconds/60;
		int seconds =0;
		if(minutes==0)
		seconds = totalSeconds;
		else
		seconds = totalSeconds-(minutes*60);
			
		string minutesText = minutes.ToString("F0");
		string secondsText= seconds.ToString("F0");
		if(secondsText.Length==1){
			secondsText = "0" + secondsText;
		}

		return minutesText + " : " + secondsText;
	}



	
	// 进入游戏的时候运算
	public void SetPower(){
		// The whole minutes of the gap: an absence of 2 h 35 min gives 155.
		int min = (int)System.DateTime.Now.Subtract(oldDateTime).TotalMinutes;
		// A gap under ten minutes grants nothing; an absence of 155 minutes sets Global.AddPower
		// to 15.
		if(min<10){
				if(Global.CurrentRole.power>=15){
						startState=false;
						returnTime=1200f;
						Global.DaoShuShiJian=string.Empty;
				}
		}else{
				
				Global.AddPower=min/10;
				apc.RoleID=Global.CurrentRole._id;
			    apc.PowerNum=Global.AddPower;
				// With no role id it returns before "LastTime" is saved, so the gap is kept for a
				// later call.
				if(string.IsNullOrEmpty(apc.RoleID)){
						return;
				}
				gm.AddPower(apc,AddPowerBack);
                Global.AddPower=0;
		}
       

		PlayerPrefs.SetString ("LastTime",DateTime.Now.ToString());
	}
}
