/*
 * At start, writes each Global.RoleList entry's name and score, one per line, into the "ScoreLIst"
 * label.
 */
using UnityEngine;

public class WacthScore : MonoBehaviour
{

	private string scoreText;


	void Start ()
	{
		for (int i = 0; i < Global.RoleList.Count; i++) {
			scoreText += Global.RoleList [i].name + Global.RoleList [i].Score + "\r\n";
		}
			
		UILabel label = GameObject.Find ("ScoreLIst").GetComponent<UILabel> ();
		label.text = scoreText;
	}	

}
