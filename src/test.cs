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
		GameObject abc = GameObject.Find ("Test");
		// The whole move finishes within this single call, until x is at most 287.4. Only an
		// object facing +x gets there by moving backwards.
		while (abc.transform.position.x > 287.4f && abc.transform.forward.x > 0) {
			abc.transform.position += abc.transform.forward * -10 * Time.deltaTime;
		}			
	}
}
