/*
 * Debug key bindings: U plays the "V1.1" audio entry, and K pauses all audio with no fade.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	string[] playList=new string[3];
	
	

	void Start ()
	{
		
	}
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.U))
		{
            AudioController.Play("V1.1");
		}
		if(Input.GetKeyDown(KeyCode.K))
		{
            AudioController.PauseAll(0.0f);
		}
	}
}
