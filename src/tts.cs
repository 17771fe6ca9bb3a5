using UnityEngine;

public class tts : MonoBehaviour {
	public AnimationManager ManagerUi;
	public int _nVal = 0;
	// Use this for initialization
	void Start () {
		// Plays animation _nVal once on start. ManagerUi must be assigned in the inspector.
		ManagerUi.PlayAnimation(_nVal);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
