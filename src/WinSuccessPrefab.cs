using UnityEngine;

/// <summary>
/// Destroys its own GameObject once accumulated frame time reaches 2 seconds.
/// </summary>
public class WinSuccessPrefab : MonoBehaviour 
{

	float timer;

	void Start () 
	{
		
	}

	void Update () 
	{
		timer+=Time.deltaTime;

		if(timer>=2.0f)
			Destroy(this.gameObject);
	}
}
