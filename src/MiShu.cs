/*
 * Plays skin "104" on the ren2 child once, when the object named Ren stays inside this trigger
 * while standing still.
 */
using UnityEngine;

public class MiShu : MonoBehaviour {
	GameObject MiShu_P;
	bool MiShu_Play;
	AnimalTest at; 
	void Awake() 
	{
		foreach(Transform t in this.GetComponentsInChildren<Transform>())
		{
			if(t.name=="MiShu_P")
			{
				MiShu_P = t.gameObject;
			}
			else if(t.name=="ren2")
			{
				at=t.gameObject.GetComponent<AnimalTest>();
			}
		}
	}
	// Use this for initialization
	void Start () 
	{
		MiShu_Play = false;
	}

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name=="Ren")
		{
			// The x velocity must be exactly 0. MiShu_Play latches after the first play, so later
			// stays do nothing.
			if(other.gameObject.rigidbody.velocity.x==0&&!MiShu_Play)
			{
				at.SetAnimSkin("104",1);
				MiShu_Play=true;
			}
		}
	}

}
