/*
 * One mission row. Its GameObject name is the key into Global.Missions, whose name, gold and
 * diamond reward it displays. A click converts the reward to ints and hands them to the
 * missionInterface on "UI_Script_Control".
 */
using UnityEngine;
using System;

public class missionManager : MonoBehaviour 
{	
	public StringToNumimage GoldStringToNumimage;
	public StringToNumimage DiamondStringToNumimage;
	public GameObject btn;
	public UISprite MUiSprite;
	private UIButton uiButton;
	public UILabel missionContent;
	
	private string id;
	public UiMission Mission;
	
	private missionInterface mMissionInterface;
	
	void Awake()
	{	
		UIEventListener.Get(btn).onClick = OnClick;
		
		uiButton = btn.GetComponent<UIButton>();
		mMissionInterface = GameObject.Find("UI_Script_Control").GetComponent<missionInterface>();
	}
	// Use this for initialization
	void Start () 
	{
		// Requires the object's name to match a key in Global.Missions.
		id = this.name;
		Mission = Global.Missions[id];
		missionContent.text = Mission.Name;
		GoldStringToNumimage.SetNumToImage(Mission.Gold);
		DiamondStringToNumimage.SetNumToImage(Mission.Diamond);
		MUiSprite.enabled = true;
	}
	
	//单机事件
	private void OnClick(GameObject go)
	{
		int gold = Convert.ToInt32(Mission.Gold);
		int diamond = Convert.ToInt32(Mission.Diamond);
		
		mMissionInterface.SaveGoldDiamond(gold, diamond);
	}
}
