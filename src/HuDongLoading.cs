/*
 * Spawns the chapter's interactive objects in Awake from an XML list. Each row's name selects a
 * prefab under GameObJect/HuDong/<chapter_num>/ in Resources, and its x, y and z attributes give
 * the world position. Every instance is parented under the HuDong object.
 */
using UnityEngine;

public class HuDongLoading : MonoBehaviour {
	
	private GameObject ZhangAi;
	
	private string name;
	private string pos_x;
	private string pos_y;
	private string pos_z;
	
	private Barrierproperties bp;
	
	public TextAsset Text_JinBi;

	void Awake () {
		GameObject center =GameObject.Find("Barrierproperties");
		bp =center.GetComponent<Barrierproperties>();
		center = null;
		//加载相关数据
		XMLParser mXmlParser = new XMLParser();
		XMLNode mXmlNode = mXmlParser.Parse(Text_JinBi.text);
		XMLNodeList mXmlNodeList = mXmlNode.GetNodeList("ROOT>0>table");
		for (int i=0; i<mXmlNodeList.Count; i++){
			name = mXmlNode.GetValue("ROOT>0>table>"+i+">@name");
			pos_x = mXmlNode.GetValue("ROOT>0>table>"+i+">@x");
			pos_y = mXmlNode.GetValue("ROOT>0>table>"+i+">@y");
			pos_z = mXmlNode.GetValue("ROOT>0>table>"+i+">@z");
			
			ZhangAi = Instantiate(Resources.Load("GameObJect/HuDong/"+bp.chapter_num+"/"+name))as GameObject; 
			ZhangAi.transform.parent  = GameObject.Find("HuDong").transform;
			ZhangAi.transform.position = new Vector3(float.Parse(pos_x),float.Parse(pos_y),float.Parse(pos_z));
			// Replaces the name Unity gives an instantiated copy with the row's name.
			ZhangAi.name = name;
		}
		ZhangAi = null;
	}
		
}
