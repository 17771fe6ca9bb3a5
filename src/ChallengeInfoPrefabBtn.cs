/*
 * Sets up one row of a challenge list. Start first fetches challengeInterfaceUI from the scene
 * object "UI_Scripts_Control", then finds the row's button and three labels by child name.
 * Clicking the button activates the window that challengeInterfaceUI returns.
 */
using UnityEngine;

public class ChallengeInfoPrefabBtn : MonoBehaviour {
	
	private GameObject ChallengeBtn;//按钮

	challengeInterfaceUI cifUI;

	UILabel labelRanking;//排名
	UILabel labelName;//姓名
	UILabel labelMaxScroe;//最高分数

	void Start () {

		cifUI=GameObject.Find("UI_Scripts_Control").GetComponent<challengeInterfaceUI>();

		// Runs after cifUI is assigned, because the click handler registered here reads cifUI.
		InitializePrefab();
	}

	void Update () {
	
	}

	/// <summary>
	/// 初始化预制体
	/// </summary>
	void InitializePrefab(){
		ChallengeBtn=GetSpecificChild("004_Button_Challenge");
		
		UIEventListener.Get(ChallengeBtn).onClick= BtnChallenge;

		labelRanking=GetSpecificChild("001_Label_Number").GetComponent<UILabel>();
		labelName=GetSpecificChild("002_Label_Name").GetComponent<UILabel>();
		labelMaxScroe=GetSpecificChild("003_Label_Point").GetComponent<UILabel>();

	}
	/// <summary>
	/// 按钮监听
	/// </summary>
	/// <param name="challengeBtn">Challenge button.</param>
	void BtnChallenge(GameObject challengeBtn){
		NGUITools.SetActive(cifUI.GetChallengeWin(),true);
	}

	/// <summary>
	/// 获取对应子集名称
	/// </summary>
	/// <returns>The specific child.</returns>
	/// <param name="childName">Child name.</param>
	GameObject GetSpecificChild(string childName){
		// The search covers this object's own Transform and its active descendants. The first name
		// match wins, and null comes back when nothing matches.
		Transform[] allTransform=this.GetComponentsInChildren<Transform>();
		
		foreach(Transform t in allTransform){
			if(t.name==childName){
				return t.gameObject;
			}
		}
		
		return null;
	}
}
