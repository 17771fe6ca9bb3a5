using UnityEngine;

/// <summary>
/// Spawns level obstacles from an XML text asset in Awake. Each table row gives a prefab name and
/// x, y, z coordinates. The prefab loads from a Resources folder for the current chapter, is
/// parented under the scene object "ZhangAi", positioned and renamed.
/// </summary>
public class ZhangAiLoading : MonoBehaviour 
{
	public TextAsset Text_JinBi;

	Barrierproperties bp;
                GameObject ZhangAi;
	string name;
	string pos_x;
	string pos_y;
	string pos_z;

	void Awake() 
	{
		GameObject Barrierproperties = GameObject.Find ("Barrierproperties");
		// chapter_num from Barrierproperties selects the Resources subfolder, so that object must
		// exist before this Awake.
		bp = Barrierproperties.GetComponent<Barrierproperties> ();
		Barrierproperties = null;

		XMLParser xmlparser=new XMLParser();
		XMLNode xml=xmlparser.Parse(Text_JinBi.text);
		// The path means the first ROOT element's table children. The count bounds the loop below.
		XMLNodeList nodelist=xml.GetNodeList("ROOT>0>table");
				for(int i=0;i<nodelist.Count;i++){
			// The trailing "@name" segment reads that attribute from the i-th table element.
			name=xml.GetValue("ROOT>0>table>"+i+">@name");
			pos_x=xml.GetValue("ROOT>0>table>"+i+">@x");
			pos_y=xml.GetValue("ROOT>0>table>"+i+">@y");
			pos_z=xml.GetValue("ROOT>0>table>"+i+">@z");

			// Example: chapter_num 2 and name "a" load "GameObJect/ZhangAi/2/a".
			ZhangAi = Instantiate(Resources.Load("GameObJect/ZhangAi/"+bp.chapter_num+"/"+name))as GameObject;
			ZhangAi.transform.parent=GameObject.Find("ZhangAi").transform;
			// float.Parse follows the current culture's number format.
			ZhangAi.transform.position=new Vector3(float.Parse(pos_x),float.Parse(pos_y),float.Parse(pos_z));
			ZhangAi.name=name;
				}

		ZhangAi = null;
	
	}
}
