/*
 * Handles one row of a pending challenge list. Start finds the accept and refuse buttons among its
 * children by name and takes the challenge id from the accept button's parent name. Accepting adds
 * a row for the current role to targetGrid and moves the id from WaitForAcceptChallenge to
 * AcceptedChallengeList; refusing sends the refusal through GlobalMethod and drops the id, and the
 * callback destroys this row.
 */
using UnityEngine;
using System.Collections.Generic;

public class requestPrefab : MonoBehaviour {

	public GameObject targetPrefab;//左侧挑战列表预制资源
	public UIGrid targetGrid;
	public GameObject targetMethod;

	GameObject btnYes = null;
	GameObject btnNo = null;

	UILabel uilabel = null;
	GlobalMethod myGlobalMethod = null;

	string challengeId=null;

	void Start () {

		myGlobalMethod = GetComponent<GlobalMethod>();


		UIEventListener[] ohterScripts =GetComponentsInChildren<UIEventListener>();

		// Buttons are matched by exact child name; if either is absent its field stays null.
		foreach (UIEventListener cs in ohterScripts)
		{
			if(cs.name =="003_btn_accept")
				btnYes = cs.gameObject;
			if(cs.name =="004_btn_refuse")
				btnNo = cs.gameObject;
		}
		UIEventListener.Get(btnYes).onClick = BtnYes;
		UIEventListener.Get(btnNo).onClick = BtnNo;

		challengeId = btnYes.transform.parent.gameObject.name;
		// Keeps the text after the first underscore: "005_abc" has it at 3, so the substring
		// starts at 4 with length 7 - 3 - 1 = 3, giving "abc". With no underscore IndexOf is -1
		// and the whole name is kept.
		challengeId = challengeId.Substring(challengeId.IndexOf("_") + 1,challengeId.Length - challengeId.IndexOf("_") - 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void BtnYes(GameObject mGameObject)
	{
		// Needs power above zero, a positive GetChallengeTime and a challenge not yet accepted.
		// Otherwise the tap does nothing.
		if(Global.CurrentRole.power>0 && !Global.CurrentRole.AcceptedChallengeList.ContainsKey(challengeId))
		{
			if(Global.CurrentRole.GetChallengeTime>0)
			{}
			else
			{return;
			}

			Transform mTransform = targetGrid.transform;

			GameObject playerRow = Instantiate(targetPrefab, Vector3.zero, Quaternion.identity) as GameObject;

			playerRow.AddComponent<playerPrefab>();

			// Same underscore rule, applied to this object's own name, so "row_42" gives a row
			// named "42".
			playerRow.name = this.name.Substring(this.name.IndexOf("_") + 1,this.name.Length - this.name.IndexOf("_")-1);

			playerRow.transform.parent = mTransform;
			playerRow.transform.localScale = Vector3.one;
		
			UILabel[]ohterUILabels =playerRow.GetComponentsInChildren<UILabel>();
		
			// Labels are found by exact name; the name label gets the current role and all six
			// meter labels are emptied.
			foreach(UILabel cs in ohterUILabels)
			{
				if (cs.name == "004_label_playname")
				{
					cs.text = Global.CurrentRole.name;
				}
				if (cs.name == "006_label_playmeter1")
				{
					cs.text = string.Empty;
				}
				if (cs.name == "006_label_playmeter2")
				{
					cs.text = string.Empty;
				}
				if (cs.name == "006_label_playmeter3")
				{
					cs.text = string.Empty;
				}
				
				if (cs.name == "005_label_challengename")
				{
					// Shows the role whose value equals the id; if none matches, the label keeps
					// the prefab's text.
					foreach (KeyValuePair<string, string> kp in Global.CurrentRole.WaitForAcceptChallenge)
					{
						if (kp.Value.CompareTo(challengeId) == 0)
						{
							cs.text = Global.returnRole(kp.Value).name;
						}
					}
				}
				if (cs.name == "007_label_challengemeter1")
				{
					cs.text = string.Empty;
				}
				if (cs.name == "007_label_challengemeter2")
				{
					cs.text = string.Empty;
				}
				if (cs.name == "007_label_challengemeter3")
				{
					cs.text = string.Empty;
				}
			}

			targetGrid.repositionNow=true;

			// The stored value is the count followed by the id: with 2 entries and id "abc" it is
			// "2abc".
			Global.CurrentRole.AcceptedChallengeList.Add(challengeId,Global.CurrentRole.AcceptedChallengeList.Count + challengeId);
		
			Global.CurrentRole.WaitForAcceptChallenge.Remove(challengeId);
		}
	}

	void BtnNo(GameObject mGameObject)
	{
		myGlobalMethod.RefuseChallenge(challengeId,refuseChallengeCallback);
		// The id leaves the waiting list at once, without waiting for the callback that later
		// destroys the row.
		Global.CurrentRole.WaitForAcceptChallenge.Remove(challengeId);
	}

	void acceptChallengeCallback(int action)
	{
		targetMethod.SendMessage("refreshRequestList",this.name);
	}

	void refuseChallengeCallback(int action)
	{
		Destroy(this.gameObject);
	}


}
