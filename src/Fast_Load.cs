/*
 * Finds the GlobalMethod component on "UI Root (2D)" at start and keeps it in myTest.
 */
using UnityEngine;

public class Fast_Load : MonoBehaviour
{
	public GlobalMethod myTest;
	void Start ()
	{
		myTest = GameObject.Find ("UI Root (2D)").GetComponent<GlobalMethod> ();

	}
	void OnClick ()
	{
	}
	void Test (User mUser)
	{

	}
}
