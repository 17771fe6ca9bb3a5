using UnityEngine;

/// <summary>
/// Class for window's sence page in shop
/// </summary>
public class mainView_007_panel_scene : MonoBehaviour {	
	/// <summary>
	/// Return shop page btn
	/// </summary>
	public GameObject btnSceneBack;

	public GameObject mainViewShopWindows;
	Transform contentsTransform;

	void Awake()
	{
		UIEventListener.Get (btnSceneBack).onClick = onBtnSceneBack;
		// Throws in Awake if no object named "Contents" exists.
		contentsTransform = GameObject.Find ("Contents").transform;
	}	
	void onBtnSceneBack(GameObject mGameObject)
	{
		AudioController.Play("24001");
		// Opens a new shop window under Contents, then destroys this scene page.
		GameObject win = Instantiate (mainViewShopWindows) as GameObject;
		win.transform.parent = contentsTransform;
		win.transform.localPosition = Vector3.zero;  
		win.transform.localScale = Vector3.one;
		Destroy (gameObject);
	}
}
