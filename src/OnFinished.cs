using UnityEngine;

public class OnFinished : MonoBehaviour 
{
	/// <summary>
	/// UI center effect script.
	/// </summary>
	UICenterOnChild centerOnChild;
	
	// Use this for initialization
	void Start () 
	{
		centerOnChild = this.GetComponent<UICenterOnChild>();
		
		// Subscribes only when a UICenterOnChild is on the same object. The handler does nothing.
		if (centerOnChild)
		{
			centerOnChild.onFinished += onFinished;
		}
	}
	
	void onFinished()
	{
	}
}
