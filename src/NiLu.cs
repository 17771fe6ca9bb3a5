/*
 * Switches the s005 child's animation to "go" while Ren stays in this trigger, and to "go0" when
 * Ren leaves.
 */
using UnityEngine;

public class NiLu : MonoBehaviour 
{
	GameObject s005;
	AnimalTest at; 
	
	void Awake() 
	{
		foreach(Transform t in this.GetComponentsInChildren<Transform>())
		{
			if(t.name=="s005")
			{
				s005 = t.gameObject;
				at=s005.GetComponent<AnimalTest>();
				// Only the AnimalTest reference is kept; the GameObject reference is cleared.
				s005=null;
			}
		}
	}
	

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name=="Ren")
		{
			at.SetAnimSkin("go",1);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name=="Ren")
		{
			at.SetAnimSkin("go0",1);
		}
	}

}
