/*
 * Resolves the account and password labels in Awake; on click, spawns the ErrorButton prefab when
 * the account text is empty or not 2 to 10 characters long.
 */
using UnityEngine;


public class Load : MonoBehaviour
{
	public static GameObject myCountObj;
	public static GameObject myPassWordObj;
	public GlobalMethod myTest;
	string count;
	string password;
	UILabel countLabel;
	UILabel passwordLabel;
	public GameObject ErrorButton;

	void Awake ()
	{

		if (myCountObj == null) {
			myCountObj = GameObject.Find ("countLabel");
		}
		if (myPassWordObj == null) {
			myPassWordObj = GameObject.Find ("passwordLabel");
		}

		myTest = GameObject.Find ("UI Root (2D)").GetComponent<GlobalMethod> ();
		countLabel = myCountObj.GetComponent<UILabel> ();
		passwordLabel = myPassWordObj.GetComponent<UILabel> ();
	}

	void Start ()
	{
	}
	/// <summary>
	/// 登录。
	/// </summary>
	void OnClick ()
	{
		count = countLabel.text;
		password = passwordLabel.text;
		// For example, "a" (1 character) or "abcdefghijk" (11) fails; the password is read but not
		// checked.
		if (string.IsNullOrEmpty (count) || count.Length < 2 || count.Length > 10) {
			Instantiate (ErrorButton);
		}
		
		
	}
}
