/*
 * Fills the win screen: in Start it finds two score labels and three star sprites by child path
 * and writes Global.power into both labels as a value out of 5. Each path must exist under this
 * transform, since GetComponent is called on the result unchecked.
 */
using UnityEngine;

public class winScoring : MonoBehaviour {

    private UILabel power;
    private UILabel power2;

    private UISprite starOne;
    private UISprite starTwo;
    private UISprite starThree;
	

	// Use this for initialization
	void Start ()
    {
        power   = transform.FindChild("006_Score/power").GetComponent<UILabel>();
		power2   = transform.FindChild("006_Score/power2").GetComponent<UILabel>();
        starOne = transform.FindChild("005_Sprite_Stars/001_one").GetComponent<UISprite>();
        starTwo = transform.FindChild("005_Sprite_Stars/002_tow").GetComponent<UISprite>();
        starThree = transform.FindChild("005_Sprite_Stars/003_three").GetComponent<UISprite>();

        power.text = string.Format("体力:  {0}  /  5", Global.power);
		power2.text = string.Format("获得能量:  {0}  /  5", Global.power);

	}
	
	// Update is called once per frame
	void Update () {}
}
