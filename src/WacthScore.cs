using UnityEngine;

public class WacthScore : MonoBehaviour
{

	private string scoreText;
	Role abc = new Role ();


	void Start ()
	{
		for (int i = 0; i < Global.RoleList.Count; i++) {
			// Name and score are joined with no separator, e.g. "Tom" and 1000 give "Tom1000".
			scoreText += Global.RoleList [i].name + Global.RoleList [i].Score + "\r\n";
		}
			
		GameObject abcd = GameObject.Find ("ScoreLIst");	 
		UILabel label = abcd.GetComponent<UILabel> ();
		label.text = scoreText;
	}	

}
