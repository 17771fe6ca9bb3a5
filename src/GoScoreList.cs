/*
 * Loads the "ScoreList" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class GoScoreList : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{

	
	}
	
	void OnClick ()
	{
		Application.LoadLevel ("ScoreList");
	}
		

}
