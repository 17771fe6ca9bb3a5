/*
 * Builds a Role from two UILabel texts on click, owned by Global.myUser, appends it to
 * Global.RoleList and clears both labels; Start must run first so the labels are resolved.
 */
using UnityEngine;

public class CreateName : MonoBehaviour
{
	public GameObject myInput;
	public GameObject scopeInput;
	UILabel myUILabel ;
	UILabel scopeLabel ;
	void Start ()
	{
		if (myInput == null) {
			myInput = GameObject.Find ("InputLabel");
		}
		if (scopeInput == null) {
			scopeInput = GameObject.Find ("scopeLabel");
		}
		myUILabel = myInput.GetComponent<UILabel> ();
		scopeLabel = scopeInput.GetComponent<UILabel> ();
	}
	void Update ()
	{
	}

	/// <summary>
	/// 用于点击调用, 创建角色
	/// </summary>
	void OnClick ()
	{
		Role newRole = new Role ();
		newRole.name = myUILabel.text;
		// Non-numeric text, including empty, makes ToInt32 throw, so nothing is added or cleared.
		newRole.Score = System.Convert.ToInt32 (scopeLabel.text);
		newRole.owner = Global.myUser.name;
		Global.RoleList.Add (newRole);
		Debug.Log ("can click。 myName ==" + newRole.name + " newRole.Score==" + newRole.Score);

		myUILabel.text = string.Empty;
		scopeLabel.text = string.Empty;
	}
}
