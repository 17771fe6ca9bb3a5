using UnityEngine;

/// <summary>
/// Each frame, checks whether Ren is below the QiaoXia child. If so, it disables the colliders of
/// every descendant named Ding or Ti, then removes this script.
/// </summary>
public class TianQiao : MonoBehaviour 
{
	GameObject Ren;
	GameObject QiaoXia;
	void Awake()
	{
		Ren=GameObject.Find("Ren");
		foreach(Transform t in this.GetComponentsInChildren<Transform>())
		{
			if(t.name=="QiaoXia")
			{
				
				QiaoXia = t.gameObject;
			}
		}
	}
	

	// Update is called once per frame
	void Update () 
	{
		// Requires Ren within 10 units either side of QiaoXia on x and at y of -8 or lower.
		// Example: QiaoXia at x=300, Ren at (295,-9) passes.
		if(Ren.transform.position.x<=QiaoXia.transform.position.x+10)
		{
		  if(Ren.transform.position.x>=QiaoXia.transform.position.x-10)
		  {
			  if(Ren.transform.position.y<=-8)
			  { 
					foreach(Transform t in this.GetComponentsInChildren<Transform>())
					{
						if(t.name=="Ding"||t.name=="Ti")
						{
							
							t.gameObject.collider.enabled=false;
						}
					}
				    // Removing the script makes the collider change a one-time action.
				    Destroy(this);
			  }
		   }
	  	}
	}
}
