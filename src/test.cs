using UnityEngine;

public class test : MonoBehaviour
{
	void Start ()
	{
	}
	void Update ()
	{
	}
	
	void OnMouseDown ()
	{
		Debug.Log ("123");
		GameObject testObject = GameObject.Find ("Test");
		// The whole move finishes within this single call, until x is at most 287.4. Only an
		// object facing +x gets there by moving backwards.
		while (testObject.transform.position.x > 287.4f && testObject.transform.forward.x > 0) {
			testObject.transform.position += testObject.transform.forward * -10 * Time.deltaTime;
		}			
	}
}
