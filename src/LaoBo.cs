/*
 * Patrols this object left and right along x around its starting position, flipping the LiuGou
 * child to face the direction of travel. When other code disables this object's collider, it
 * stops, clears the animation and removes only this script.
 */
using UnityEngine;

public class LaoBo : MonoBehaviour 
{

	GameObject LiuGou;
	bool beizhuang=false;
	float pos_x;
	float FanWei;
	float SuDu;
	AnimalTest at; 

	void Awake() 
	{
		foreach(Transform t in this.GetComponentsInChildren<Transform>())
		{
			// If several descendants share this name, the last one found is kept.
			if(t.name=="LiuGou")
			{
				LiuGou = t.gameObject;
				at=LiuGou.GetComponent<AnimalTest>();
			}
		}
	}
	// Use this for initialization
	void Start () 
	{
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
			// The turn points lie 50 units either side of the start. Example: starting at x=100,
			// it reverses when x passes 150 and turns back right when x drops below 50.
			if(this.transform.position.x-pos_x>FanWei)
			{
				LiuGou.transform.localScale=new Vector3(2.5f,2.5f,1);
				rigidbody.velocity=new Vector3(-SuDu,0,0);
			}
			else if(pos_x-this.transform.position.x>FanWei)
			{
				LiuGou.transform.localScale=new Vector3(-2.5f,2.5f,1);
				rigidbody.velocity=new Vector3(SuDu,0,0);
			}
			// A disabled collider is the signal to stop. Destroy(this) removes this component but
			// keeps the GameObject.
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
