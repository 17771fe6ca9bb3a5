/*
 * Patrols left and right along x within 50 units of its start at speed 10. The Animal child keeps
 * its original y scale and is mirrored in x to face the direction of travel. When the collider is
 * disabled, it stops, clears the animation and removes this script.
 */
using UnityEngine;

public class NPC : MonoBehaviour 
{
	

	public GameObject Animal;
	bool beizhuang=false;
	float pos_x;
	float FanWei;
	float SuDu;
	float size;
	AnimalTest at;
	
	void Awake() 
	{
		foreach(Transform t in this.GetComponentsInChildren<Transform>())
		{
			if(t.name=="Animal")
			{
				Animal = t.gameObject;
				at=Animal.GetComponent<AnimalTest>();
			}
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Start reads the scale Awake's lookup found. Example: a y scale of 3 gives (3,3,1) facing
		// one way and (-3,3,1) facing the other.
		size=Animal.transform.localScale.y;
		pos_x=this.transform.position.x;
		beizhuang=false;
		FanWei=50;
		SuDu=10;
		rigidbody.velocity=new Vector3(SuDu,0,0);

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!beizhuang) 
		{
			if(this.transform.position.x-pos_x>FanWei)
			{
				Animal.transform.localScale=new Vector3(size,size,1);
				rigidbody.velocity=new Vector3(-SuDu,0,0);
			}
			else if(pos_x-this.transform.position.x>FanWei)
			{
				Animal.transform.localScale=new Vector3(-size,size,1);
				rigidbody.velocity=new Vector3(SuDu,0,0);
			}
			// Collider disablement by other code triggers the stop and removal.
			if(!this.collider.enabled)
			{
				rigidbody.velocity=new Vector3(0,0,0);
				at.SetAnimSkin(null,0);
				beizhuang=true;
				Destroy(this);
			}
		}

	}
	
}
