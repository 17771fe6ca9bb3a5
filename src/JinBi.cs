/*
 * Spawns collectible coins from an XML list as the runner Ren advances, and handles pickup, magnet
 * pull and cleanup each frame. Awake builds a pool named JinBi, preloads 20 coins and parses the
 * XML; Start sets the distances and calls Setup for the first batch. Update calls Setup again each
 * time Ren has moved 100 units on x. It then scans the active JinBi objects under DaoJu: close
 * ones are collected into par.Money, far-behind ones are unspawned, and nearby ones are pulled
 * toward Ren while par.XiJinBi is set.
 */
using UnityEngine;

public class JinBi : MonoBehaviour {
	
	//奔跑的人;
	private GameObject Ren;
	private GameObject DaoJu;
	private GameObject _JinBi;
	private GameObject m_JinBi;
	private GameObject UI_Script_Control;
	//金币对象池;
	private BreedPool BP_JinBi;
	
	public TextAsset Text_JinBi;

	private XMLParser mXmlParser;
	private XMLNode mXmlNode;
	private XMLNodeList mXmlNodeList;

	//预制载入数量;
	private int NumMiss;
	//金币数量;
	private int JinBi_Value;
	//初始
	private int JinBi_Load_Num;
	
	//刷新的金币与小怪的距离;
	private float JuLi_ShuaXin;
	//英雄位置;
	private float Pos_Ren_X;
	//取得金币的范围大小;
	private float JinBi_Size;
	//预制名称;
	private string Breed_Name;
	//金币位置;
	private string JinBi_Pos_X;
	private string JinBi_Pos_Y;
	//金币位置;
	private Vector3 Pos_JinBi;

	private Parkour par;

	private gameStartUI mGameStartUi;
	
	EffectAnimationManager  eam_jinbi;
	void Awake () {
		//奔跑的人;
		Ren = GameObject.Find ("Ren");
		par = Ren.GetComponent<Parkour>();
		//金币资源
		_JinBi = Resources.Load("GameObJect/JinBi")as GameObject;
		DaoJu = GameObject.Find("DaoJu");
		GameObject eam0 = GameObject.Find("AnimationItem000");
		eam_jinbi = eam0.GetComponent<EffectAnimationManager>();
		eam0 = null;
		
		Breed_Name = "JinBi";
		// The pool is registered with Breed under Breed_Name, and the pickup code fetches it again
		// through Breed by that name.
		BP_JinBi = Breed.Instance().Create(Breed_Name,_JinBi);
		NumMiss =20;
		BP_JinBi.Preload (NumMiss,_JinBi);
		
		//加载相关数据
		mXmlParser = new XMLParser();
		mXmlNode = mXmlParser.Parse(Text_JinBi.text);
		mXmlNodeList = mXmlNode.GetNodeList("ROOT>0>table");
	}
	
	// Use this for initialization
	void Start () {
		NumMiss =20;
		JinBi_Load_Num = 0;
		//刷新的金币与小怪的距离;
		JuLi_ShuaXin = 100;
	    JinBi_Size = 10;
		JinBi_Value=5;
		Pos_Ren_X = Ren.transform.position.x;
		
		Setup ();
	}
	
	// Update is called once per frame
	void Update () {
		// Setup runs before Pos_Ren_X is moved, so the 500-unit window is measured from the
		// previous mark: starting at x 0, a row at x 520 spawns only when Ren reaches 200, with
		// the mark then at 100.
		if(Ren.transform.position.x-Pos_Ren_X>=JuLi_ShuaXin){
			Setup ();
			Pos_Ren_X = Ren.transform.position.x;
		}
		//显示的游戏对象的下的所有子孙组件;
		foreach(Transform child in DaoJu.GetComponentsInChildren<Transform>()){
			if(child.name == "JinBi"&&child.gameObject.activeSelf){
			
				//取得金币
				if((Ren.transform.position.x - child.transform.position.x)<=JinBi_Size){
					if((child.transform.position.x - Ren.transform.position.x)<=JinBi_Size){
						if((Ren.transform.position.y - child.transform.position.y)<=JinBi_Size){
							if((child.transform.position.y - Ren.transform.position.y)<=JinBi_Size){
								//取得对象;
								Breed.Instance().Get(Breed_Name).Unspawn(child.gameObject); 
								//要播放的动画;
								eam_jinbi.Play();
								// Each coin adds 5 plus par.MoneyBonus to the running total, and
								// that total, not the increment, is passed to AddPlayingGold.
								par.Money = par.Money+JinBi_Value+par.MoneyBonus;
								if(!par.test){
									AudioController.Play("21001");
									UI_Script_Control = GameObject.Find("UI_Script_Control");
									mGameStartUi = UI_Script_Control.GetComponent<gameStartUI>();
									mGameStartUi.AddPlayingGold(par.Money);
	
									
								}
								// The coin was just unspawned, so the removal and magnet checks
								// are skipped for it.
								continue;
							}
						}
					}
				}
				//到达边界删除
				if((Ren.transform.position.x-child.transform.position.x)>=JuLi_ShuaXin*2){
					Breed.Instance().Get(Breed_Name).Unspawn(child.gameObject); 
				}else if((Ren.transform.position.x-child.transform.position.x)<=JinBi_Size*10){
					//金币吸附
					if((child.transform.position.x - Ren.transform.position.x)<=JinBi_Size*10&&par.XiJinBi){
						//吸附X
						if((Ren.transform.position.x-child.transform.position.x)>=0){
							if((Ren.transform.position.x-child.transform.position.x)>=JinBi_Size/2){
								child.transform.position = new Vector3(child.transform.position.x+JinBi_Size/2,child.transform.position.y,child.transform.position.z);
							}else{
								child.transform.position = new Vector3(child.transform.position.x+(Ren.transform.position.x-child.transform.position.x),child.transform.position.y,child.transform.position.z);
							}
						}else if((child.transform.position.x-Ren.transform.position.x)>=0){
							if((child.transform.position.x-Ren.transform.position.x)>=JinBi_Size/2){
								child.transform.position = new Vector3(child.transform.position.x-JinBi_Size/2,child.transform.position.y,child.transform.position.z);
							}else{
								child.transform.position = new Vector3(child.transform.position.x-(child.transform.position.x-Ren.transform.position.x),child.transform.position.y,child.transform.position.z);
							}
							
						}
						//吸附Y
						if((Ren.transform.position.y-child.transform.position.y)>=0){
							if((Ren.transform.position.y-child.transform.position.y)>=JinBi_Size/2){
								child.transform.position = new Vector3(child.transform.position.x,child.transform.position.y+JinBi_Size/2,child.transform.position.z);
							}else{
								child.transform.position = new Vector3(child.transform.position.x,child.transform.position.y+(Ren.transform.position.y-child.transform.position.y),child.transform.position.z);
							}
						}else if((child.transform.position.y-Ren.transform.position.y)>=0){
							if((child.transform.position.y-Ren.transform.position.y)>=JinBi_Size/2){
								child.transform.position = new Vector3(child.transform.position.x,child.transform.position.y-JinBi_Size/2,child.transform.position.z);
							}else{
								child.transform.position = new Vector3(child.transform.position.x,child.transform.position.y-(child.transform.position.y-Ren.transform.position.y),child.transform.position.z);
							}
						}
					}
				}
			}
		}
	}
	
	
	private void Setup()
    {
		// Rows are consumed in order and spawned when within 500 units ahead of Pos_Ren_X. The
		// loop stops at the first row that is too far, so the rows must be sorted by x.
		for (int i=JinBi_Load_Num; i<mXmlNodeList.Count; i++) {
			JinBi_Pos_X = mXmlNode.GetValue("ROOT>0>table>"+i+">@x");
			if(float.Parse(JinBi_Pos_X)-Pos_Ren_X<=JuLi_ShuaXin*5){
				JinBi_Pos_Y = mXmlNode.GetValue("ROOT>0>table>"+i+">@y");
				Pos_JinBi = new Vector3(float.Parse(JinBi_Pos_X),float.Parse(JinBi_Pos_Y),0);
				m_JinBi =BP_JinBi.Spawn(Pos_JinBi,Quaternion.Euler(0,0,0),null);
				m_JinBi.name = "JinBi";
				m_JinBi.transform.parent = DaoJu.transform;
				
				JinBi_Load_Num++;
			}else{
				break;
			}
		}
    }
}
