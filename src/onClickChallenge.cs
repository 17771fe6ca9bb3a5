/*
 * Sets the challenge button's sprite from btnState (0, 1 and 2 each map to one sprite name) and
 * registers a click handler on the first child that has a UIEventListener.
 */
using UnityEngine;

public class onClickChallenge : MonoBehaviour 
{
	private GameObject btnChallenge;
	private UISprite imageBtn;
	private int btnState;
	
	void Start()
	{
		btnChallenge = GetComponentInChildren<UIEventListener>().gameObject;
		imageBtn = btnChallenge.GetComponentInChildren<UISprite>();
		
		if (btnState == 0)
		{
			imageBtn.spriteName = "22challengeState";
		}
		else if (btnState == 1)
		{
			imageBtn.spriteName = "21accept";
		}
		else if (btnState == 2)
		{
			imageBtn.spriteName = "23challengeStated";
		}
		
		UIEventListener.Get(btnChallenge).onClick = onClickBtnChallenge;
	}
	
	void Update()
	{
		
	}
	
	private void onClickBtnChallenge(GameObject mGameObject){
	}
}
