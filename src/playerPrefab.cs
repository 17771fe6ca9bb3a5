/*
 * One row of the completed-challenge list; the GameObject name is the challenge id in
 * CompleteChallengeList. It shows both players' results and marks the winner once both have
 * scored. The start button sets up Global and opens the challenge game.
 */
using UnityEngine;
using System.Collections.Generic;

public class playerPrefab : MonoBehaviour 
{
	public GameObject StartBtn;
	public UILabel[] MyUiLabels,ChallengeUiLabels;
	
	private string challengeId;
	private int myResults,challengeResults,challengeScore;
	private string challengeName;
	private string challengeIntegral;
	
	private ChallengeOp mChallengeOp;
	
	void Start () 
	{	
		Initialization();
	}
	
	private void Initialization()
	{
		challengeId = name;
		InitializeLabels();
		InitializeEvent();
		DetermineResultOfMatch();

	}
	
	private void InitializeLabels()
	{	
		// The player is whichever side BeginId matches, and the opponent is the other side.
		Global.beginChallenge = Global.CurrentRole.CompleteChallengeList[challengeId];
		if(Global.beginChallenge.BeginId.Equals(Global.CurrentRole._id))
		{
			myResults=Global.beginChallenge.BeginScore;
			challengeResults=Global.beginChallenge.EndScore;
			
			challengeName = Global.beginChallenge.EndName;
			challengeIntegral = Global.beginChallenge.EndIntegral.ToString();
		}else{
			myResults=Global.beginChallenge.EndScore;
			challengeResults=Global.beginChallenge.BeginScore;
			
			challengeName = Global.beginChallenge.BeginName;
			challengeIntegral = Global.beginChallenge.BeginIntegral.ToString();
		}
		//设置玩家信息
		MyUiLabels[0].text = Global.CurrentRole.name;
		MyUiLabels[1].text = myResults.ToString();
		MyUiLabels[2].text = Global.CurrentRole.Score.ToString(); //积分
		
		//设置挑战者信息
		ChallengeUiLabels[0].text = challengeName;
		ChallengeUiLabels[1].text = challengeResults.ToString();
		ChallengeUiLabels[2].text = challengeIntegral;
	}
	
	private void DetermineResultOfMatch()
	{
        //判断是否已经挑战，显示结果
        SetResultLabelState(MyUiLabels[1].text != "0");
		// Results are shown, and the start button hidden, once the player's score label is not
		// "0". Winner marks need both scores to be nonzero: 1200 against 900 puts the win text on
		// the player's side, and equal scores put the draw text on both sides.
		if((myResults == 0) || (challengeResults == 0)) return;
		
		if((myResults - challengeResults) > 0)
		{
			MyUiLabels[3].text = "胜";        
	        ChallengeUiLabels[3].text = string.Empty;
		}else if((myResults - challengeResults) < 0)
		{
			MyUiLabels[3].text = string.Empty;        
	        ChallengeUiLabels[3].text = "胜";
		}else{
			MyUiLabels[3].text = "平";        
	        ChallengeUiLabels[3].text = "平";
		}
	}
	
	/// <summary>
	/// Formats the win and loss points from Global.returnScore: WinScore 10 and LoseScore 5 give
	/// "+10 / 5".
	/// </summary>
	private string GetMyScore(int myRanking, int challengeRanking)
	{
		Scores scores = Global.returnScore(myRanking, challengeRanking);
		
		return "+" + scores.WinScore + " / " + scores.LoseScore;
	}
	
	
	//查看关卡按钮事件注册
	private void InitializeEvent()
	{
		UIEventListener.Get(StartBtn).onClick = OnClick;
	}
	
	//单机事件
	private void OnClick(GameObject go)
	{
		AudioController.Play("24001");
		
        Global.beginChallenge = Global.CurrentRole.CompleteChallengeList[challengeId];
        Global.challengeRoleId = challengeId;
		if(Global.CurrentRole.AcceptedChallengeList.ContainsKey(challengeId))
        {
            Global.CurrentRole.AcceptedChallengeList.Remove(challengeId);
        }
        Global.gameStyle = 3;
		Global.noLevel=-1;
		Global.SceneName = "Parkour"+Global.beginChallenge.SenceNum+".PK";
        Application.LoadLevel("06gameAnimate");
	}
	
	/// <summary>
	/// true shows both result labels and hides the start button; false does the reverse.
	/// </summary>
	private void SetResultLabelState(bool state)
	{
		NGUITools.SetActive(MyUiLabels[3].gameObject,state);
        NGUITools.SetActive(ChallengeUiLabels[3].gameObject, state);  
        NGUITools.SetActive(StartBtn,!state); 
	}
}
