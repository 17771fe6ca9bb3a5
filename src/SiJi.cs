/*
 * Waits until Ren comes within 200 units on x. It then once plays sound "22001" (unless
 * Parkour.test is set), drives left at speed 50 and starts the "go" animation. A disabled collider
 * stops it and removes this script.
 */
using UnityEngine;

public class SiJi : MonoBehaviour 
{
	GameObject Ren;
	bool beizhuang;
	bool laba_play;
	float JuLi;
	float SuDu;
	AnimalTest at; 
	Parkour par;
	void Awake() 
	{
		Ren=GameObject.Find("Ren");
		par=Ren.GetComponent<Parkour>();
		foreach(Transform t in this.GetComponentsInChildren<Transform>())
		{
			if(t.name=="s002")
			{
				at=t.gameObject.GetComponent<AnimalTest>();
			}
		}
	}
	// Use this for initialization
	void Start () 
	{
		beizhuang=false;
		laba_play=false;
		JuLi=200;
		SuDu=50;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!beizhuang) 
		{
			// The difference is signed, so positions behind Ren also count. Example: at x=500 with
			// Ren at 310 the gap is 190, below 200, so it fires. laba_play keeps it from
			// repeating.
			if(this.transform.position.x-Ren.transform.position.x<JuLi&&!laba_play)
			{
				if(!par.test)
					AudioController.Play("22001");
				rigidbody.velocity=new Vector3(-SuDu,0,0);
				at.SetAnimSkin("go",1);
				laba_play=true;
			}
			// Stop and removal happen once the collider has been disabled elsewhere.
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
