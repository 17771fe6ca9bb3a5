/*
 * Turns the fashions recorded in Global.HaveFashions into skin codes and applies their gameplay
 * bonuses to Ren's Parkour. Each slot method checks its key, "0" to "4". For keys "0" to "3", the
 * first call also instantiates the prefab stored under the same key in
 * Global.AnimationPrefabsInScene as a child of Ren, and sets a load flag. Each slot method returns
 * "0" plus the fashion's Color. When the slot is empty, it returns "00", or "07" for key "4". pifu
 * separately picks a low-life skin.
 */
using UnityEngine;

public class ZhuangBei : MonoBehaviour 
{
	public TextAsset fashions;
	private GameObject BiXue;

	private Barrierproperties bp;
	private Parkour par;

	private bool MaoZi_load=false;
	private bool LingDai_load=false;
	private bool YiFu_load=false;
	private bool XieZi_load=false;

	void Awake()
	{
		BiXue=GameObject.Find("BiXue");

		GameObject Barrierproperties = GameObject.Find ("Barrierproperties");
		bp=Barrierproperties.GetComponent<Barrierproperties>();
		Barrierproperties = null;

		GameObject Ren = GameObject.Find("Ren");
		par=Ren.GetComponent<Parkour>();
		Ren=null;
	}
	// Use this for initialization
	void Start () 
	{
		
	}

	public string pifu(int life)
	{
		// Level 10 always returns "default" and leaves the BiXue renderer as it is.
		if (bp.level_num != 10) {
						// Example: life 2 shows BiXue and returns "default"; life 1 shows it and
						// returns "02"; life 3 hides it.
						if (life <= 2) {
								BiXue.renderer.enabled = true;

								if (life <= 1)
										return "02";
						} else {
								BiXue.renderer.enabled = false;
				
						}
				} 
		return "default"; 
	}

    public string MaoZi_Type()
	{
		if(Global.HaveFashions.ContainsKey("0"))
		{
			// The flag limits instantiation and the bonus to one per component. The prefab must
			// already be stored for key "0".
			if(!MaoZi_load)
			{
				var prefab=Global.AnimationPrefabsInScene["0"];
				var mGameObject = Instantiate(prefab) as GameObject;
				mGameObject.name="MaoZi";
				mGameObject.transform.parent=GameObject.Find("Ren").transform;
				mGameObject=null;
				MaoZi_load=true;
				
				// Color "7" sets XiJinBi_Time to 15.
				if(Global.HaveFashions["0"].Color=="7")
				{
					par.XiJinBi_Time=15;
				}
			}	
			return ZhuangBei_Type("0");
		}
		return "00";
	}

	public string LingDai_Type()
	{
		if(Global.HaveFashions.ContainsKey("1"))
		{
			if(!LingDai_load)
			{
				var prefab=Global.AnimationPrefabsInScene["1"];
				var mGameObject = Instantiate(prefab) as GameObject;
				mGameObject.name="LingDai";
				mGameObject.transform.parent=GameObject.Find("Ren").transform;
				mGameObject=null;
				LingDai_load=true;
				
				// Color "7" adds one to lifeAddBonus, once because of the load flag.
				if(Global.HaveFashions["1"].Color=="7")
				{
					par.lifeAddBonus++;
				}

			}		
			return ZhuangBei_Type("1");
		}
		return "00";

	}

	public string YiFu_Type()
	{
		if(Global.HaveFashions.ContainsKey("2"))
		{
			if(!YiFu_load)
			{
				var prefab=Global.AnimationPrefabsInScene["2"];
				var mGameObject = Instantiate(prefab) as GameObject;
				mGameObject.name="YiFu";
				mGameObject.transform.parent=GameObject.Find("Ren").transform;
				mGameObject=null;
				YiFu_load=true;
				
				// Color "6" and Color "7" give different bonuses; any other Color gives none.
				if (Global.HaveFashions ["2"].Color == "6") {
					par.timeMinusBonus++;
				} else if (Global.HaveFashions["2"].Color=="7") {
					par.HuDun=true;
				}

			}				
			return ZhuangBei_Type("2");
		}
		return "00";
	}

	public string XieZi_Type()
	{
		if(Global.HaveFashions.ContainsKey("3"))
		{
			if(!XieZi_load)
			{
				var prefab=Global.AnimationPrefabsInScene["3"];
				var mGameObject = Instantiate(prefab) as GameObject;
				mGameObject.name="XieZi";
				mGameObject.transform.parent=GameObject.Find("Ren").transform;
				mGameObject=null;
				XieZi_load=true;
				
				// Color "6" sets skidResistance; Color "7" sets noJiansu.
				if(Global.HaveFashions ["3"].Color == "6")
				{
					par.skidResistance=true;
				}
				else if(Global.HaveFashions["3"].Color=="7")
				{
					par.noJiansu=true;
				}
			}				
			return ZhuangBei_Type("3");
		}
		return "00";
	}

	public string YuSan_Type()
	{       
		if(Global.HaveFashions.ContainsKey("4"))
		{
            // This slot has no prefab or load flag, so noSuaiDao is set on every call while Color
            // is "6".
            if (Global.HaveFashions["4"].Color == "6")
                par.noSuaiDao = true;
			return ZhuangBei_Type("4");
		}
		return "07";
	}



	private string ZhuangBei_Type(string have)
	{
		// Example: Color "6" gives "06".
		return "0" + Global.HaveFashions[have].Color;

	}
}
