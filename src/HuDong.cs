/*
 * Triggers a one-time reaction once this object's x is less than 50 units ahead of the runner Ren,
 * including after Ren passes it. It optionally sets a rigidbody velocity, plays a sound in chapter
 * 3 outside test mode, and switches the AnimalTest animation to Anim_Name.
 */
using UnityEngine;

public class HuDong : MonoBehaviour {
	
	private GameObject Ren;
	private AnimalTest at;
	
	private bool HuDong_Play;
	//进入范围
	private float HuDong_JuLi;
	public string Anim_Name;
    public float Velocity_X;
	
	private Parkour par;
	private Barrierproperties bp;

	void Awake () {
		GameObject center =GameObject.Find("Barrierproperties");
		bp =center.GetComponent<Barrierproperties>();
		center = null;
		
		Ren = GameObject.Find ("Ren");
		par = Ren.GetComponent<Parkour>();
		
		at = GetComponent<AnimalTest>();
		
	}
	
	void Start () {
		HuDong_Play = false;
		HuDong_JuLi = 50;
	}
	
	void Update () {
	 	if (transform.position.x-Ren.transform.position.x<HuDong_JuLi){
			if(!HuDong_Play){
                // A Velocity_X of 0 leaves the current rigidbody velocity untouched.
                if (Velocity_X != 0)
                {
                    rigidbody.velocity = new Vector3(Velocity_X, 0, 0);
                }
				//声音
				if(!par.test&&bp.chapter_num==3){
					AudioController.Play("23001");
				}
				
				at.SetAnimSkin(Anim_Name,1.0f);
				HuDong_Play = true;
			}
		}
	}
}
