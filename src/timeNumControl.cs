/*
 * Each frame scales this object to 0.8 in X and Y when it has more than five children, and back to
 * full size otherwise.
 */
using UnityEngine;

public class timeNumControl : MonoBehaviour {

	int count = 0; 

	void Start () {

	}
	
	void Update () {
		
		count = transform.childCount;

		if(count > 5)
		{
			transform.localScale =new Vector3(0.8f,0.8f,1f);
		}else
		{
			transform.localScale = Vector3.one;
		}

	}
}
