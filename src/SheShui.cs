/*
 * When Ren enters this trigger, switches the s006 child's animation to "go". It also plays sound
 * "22006" unless Ren's Parkour test flag is set.
 */
using UnityEngine;

public class SheShui : MonoBehaviour 
{
	GameObject Ren;
	GameObject s006;
	AnimalTest at; 
	Parkour par;
	
	void Awake() 
	{
		Ren = GameObject.Find("Ren");
		foreach(Transform t in this.GetComponentsInChildren<Transform>())
		{
			if(t.name=="s006")
			{
				s006 = t.gameObject;
				at=s006.GetComponent<AnimalTest>();
				s006=null;
			}
		}
		// Only the Parkour component is kept; the Ren reference is cleared after lookup.
		par=Ren.GetComponent<Parkour>();
		Ren=null;

	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name=="Ren")
		{
			at.SetAnimSkin("go",1);
			if(!par.test)
				AudioController.Play("22006");
		}
	}

}
