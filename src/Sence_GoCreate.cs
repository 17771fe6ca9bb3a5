/*
 * Loads the "CreateRole" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class Sence_GoCreate : MonoBehaviour
{

	void Start ()
	{
	}
	
	void Update ()
	{
	}		
	
	void OnClick ()
	{
		Application.LoadLevel ("CreateRole");
	}
}
