/*
 * Marks bought items as owned and unlocks their scene objects at scene start. Awake caches the
 * Barrierproperties component that Start and both helpers read. Start sums into GouMai_Money the
 * price of each actions XML row whose id is in Global.ActionBuyList. It then hands each recognised
 * active descendant of TeShu and ZhangAi, with a fixed id, to Skill_JieSuo or Skill_Upgrade. These
 * show its frame and symbol, hide Suo or ShanBi objects and enable its collider when the id is
 * bought or bp.level_num is 10.
 */
using UnityEngine;
using System.Linq;

public class GouMai : MonoBehaviour {
	
	public int tesu_all;
	public int GouMai_Money;
	public TextAsset actions;

	private XMLParser mXmlParser;
	private XMLNode mXmlNode;
	private XMLNodeList mXmlNodeList;

	private Barrierproperties bp;

	void Awake () {
		GameObject center =GameObject.Find("Barrierproperties");
		bp =center.GetComponent<Barrierproperties>();
		center = null;
	}
	
	void Start () {
		tesu_all = 0;
		//加载相关数据
		mXmlParser = new XMLParser();
		mXmlNode = mXmlParser.Parse(actions.text);
		mXmlNodeList = mXmlNode.GetNodeList("ROOT>0>table");
		//计算总价
		for (int i=0; i<mXmlNodeList.Count; i++) {
			//计算购买总价
			if(Global.ActionBuyList.Contains(mXmlNode.GetValue("ROOT>0>table>"+i+">@id"))){
				// Adds onto the field's existing value, since Start does not reset it; int.Parse
				// throws on a non-integer price.
				GouMai_Money += int.Parse(mXmlNode.GetValue("ROOT>0>table>"+i+">@price"));
			}
		}
		//初始化
		GameObject teshu = GameObject.Find("TeShu");
		// Descendants at any depth are searched, so KongFan need not be a direct child of TeShu.
		foreach(Transform child in teshu.GetComponentsInChildren<Transform>())
		{
			if(child.gameObject.activeSelf){
				if(child.name=="KongFan"){
					Skill_JieSuo("41005",child);
				}
			}
		}
		teshu = null;
		GameObject zhangai = GameObject.Find("ZhangAi");
		foreach(Transform child in zhangai.GetComponentsInChildren<Transform>())
		{
			if(child.gameObject.activeSelf){
				switch(child.name){
					case "TeShu_DaShen":
						Skill_Upgrade("41010",child,"TeShu_DaShen");
						break;
					case "TeShu_LaoBo":
						Skill_Upgrade("41011",child,"TeShu_LaoBo");
						break;
					case "TeShu_TianQiao":
						Skill_Upgrade("41012",child,"TeShu_TianQiao");
						break;
					case "TeShu_QiGai":
						Skill_Upgrade("41013",child,"TeShu_QiGai");
						break;
					case "TeShu_SiJi":
						Skill_Upgrade("41014",child,"TeShu_SiJi");
						break;
					case "TeShu_XingGan":
						Skill_Upgrade("41015",child,"TeShu_XingGan");
						break;
					case "TeShu_MiShu":
						Skill_Upgrade("41016",child,"TeShu_MiShu");
						break;
					case "TeShu_LingDao":
						Skill_Upgrade("41017",child,"TeShu_LingDao");
						break;
					
					case "CeShen":
						Skill_JieSuo("41006",child);
						break;
					case "XiaHua":
						Skill_JieSuo("41002",child);
						break;
					case "XuanGua":
						Skill_JieSuo("41008",child);
						break;
					case "KuaLan":
						Skill_JieSuo("41001",child);
						break;
					case "LiHou":
						Skill_JieSuo("41009",child);
						break;
					case "LingKong":
						Skill_JieSuo("41007",child);
						break;
					default:
						break;
				}
			}
				
		}
		zhangai = null;
	}
	
	private void Skill_JieSuo(string item,Transform touch){
		// At level 10 an unbought id is still unlocked for display and collision, but tesu_all
		// stays unchanged.
		if(Global.ActionBuyList.Contains(item)||(bp.level_num==10)){
			foreach(Transform child in touch.GetComponentsInChildren<Transform>())
			{
				if(child.name=="frame"||child.name=="symbol"){
					child.renderer.enabled = true;
				}else if (child.name=="Suo"){
					child.gameObject.SetActive(false);
				}
			}
			touch.collider.enabled = true;
			if(Global.ActionBuyList.Contains(item)){
				tesu_all+=1;
			}
		}
	}
	private void Skill_Upgrade(string item,Transform touch,string name){
		if(Global.ActionBuyList.Contains(item)||(bp.level_num==10)){
			foreach(Transform child in touch.GetComponentsInChildren<Transform>())
			{
				// The descendant search includes touch itself, and touch's own name is what the
				// callers pass, so touch normally matches; ShanBi objects are then hidden anywhere
				// under its parent, which can reach siblings.
				if(child.name==name){
					foreach(Transform teshu in child.GetComponentsInChildren<Transform>())
					{
						if(teshu.name=="frame"||teshu.name=="symbol"){
							teshu.renderer.enabled = true;
						}
					}
					foreach(Transform teshu in child.parent.GetComponentsInChildren<Transform>())
					{
						if(teshu.name=="ShanBi"){
							teshu.gameObject.SetActive(false);
						}
					}
					child.collider.enabled = true;
					// Counts once per descendant named name, so duplicates under touch would count
					// more than once.
					if(Global.ActionBuyList.Contains(item)){
						tesu_all+=1;
					}
				}
			}
		}
	}
}
