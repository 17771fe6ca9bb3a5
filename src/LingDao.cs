/*
 * Moves this object back and forth along x, up to 30 units either side of its start, at speed 10.
 * It mirrors the LingDao_P child with a 0.7 scale to face the direction of travel. Once the
 * collider is disabled elsewhere, it halts, clears the animation and removes this script.
 */
using UnityEngine;

public class LingDao : MonoBehaviour 
{
	GameObject LingDao_P;
	bool beizhuang=false;
	float pos_x;
	float FanWei;
	float SuDu;
	AnimalTest at;
	
	void Awake() 
	{
		foreach(Transform t in this.GetComponentsInChildren<Transform>())
		{
			if(t.name=="LingDao_P")
			{
				LingDao_P = t.gameObject;
				at=LingDao_P.GetComponent<AnimalTest>();
			}
		}
	}
	// Use this for initialization
	void Start () 
	{
		pos_x=this.transform.position.x;
		beizhuang=false;
		FanWei=30;
		SuDu=10;
		rigidbody.velocity=new Vector3(SuDu,0,0);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!beizhuang) 
		{
			// Example: starting at x=0, it heads left once x exceeds 30 and right once x falls
			// below -30. The negative x scale mirrors the sprite.
			if(this.transform.position.x-pos_x>FanWei)
			{
				LingDao_P.transform.localScale=new Vector3(0.7f,0.7f,1);
				rigidbody.velocity=new Vector3(-SuDu,0,0);
			}
			else if(pos_x-this.transform.position.x>FanWei)
			{
				LingDao_P.transform.localScale=new Vector3(-0.7f,0.7f,1);
				rigidbody.velocity=new Vector3(SuDu,0,0);
			}
			// The beizhuang flag plus Destroy(this) make the stop branch run once.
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
