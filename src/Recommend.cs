/*
 * Shows a recommended fashion and lets the player buy it. Awake walks five fashion ids, marking
 * each as owned if the role's entities contain it, and stops at the first unowned one. Start then
 * shows that fashion's stats and animation. A purchase goes through gunshiTest.Order, and
 * BuyAndEquipSucceed continues it: it loads the asset bundle, charges via GlobalMethod.Cost, and
 * in the callback marks the fashion owned, equips it and saves an achievement. Global.HaveFashions
 * and Global.AnimationPrefabsInScene, both keyed by fashion Type, are what ZhuangBei later reads
 * to dress Ren.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Recommend : MonoBehaviour 
{
	public GameObject btnBuyAndEquip;
	public GameObject btnClose;
	public UILabel m_Attribute;
	UiFashion mUIFashion;
	public GameObject[] animations=new GameObject[5];
	SkeletonAnimation[] fashionAnimations;//每个时装动画
	public Transform fashionAnimationTrans;//动画节点


	GlobalMethod mGlobalMethod;
	
	mainView_006_panel_fashion_new fashionScript;

	gunshiTest mGunshiTest;

	void Awake()
	{
		string id=null;
		// Builds ids "10107", "10207", "10307", "10407", then "10507" for i=5.
		for(int i=1;i<6;i++)
		{
			if(i==5)
			{
				id="10507";
			}
			else
			{
				id="10"+i.ToString()+"07";
			}
			mUIFashion=Global.Fashions[id];
			foreach(string str in Global.CurrentRole.Entitys.Keys)
			{
				if(str.Equals(mUIFashion.ID))
				{
					mUIFashion.Own=true;
					break;
				}
			}
			// If all five are owned, the loop ends with the button hidden and mUIFashion left as
			// "10507".
			if(!mUIFashion.Own)
			{
				btnBuyAndEquip.SetActive(true);
				break;
			}
			else
				btnBuyAndEquip.SetActive(false);
		}
		// Every slot is hidden here. Start's SetAnimation re-enables the one matching
		// mUIFashion.Type, since Awake runs before Start.
		foreach(GameObject mGameObject in animations){
			mGameObject.SetActive(false);
		}
	}


	void Start () 
	{
		mGlobalMethod=this.GetComponent<GlobalMethod>();
		mGunshiTest=GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
		
		UIEventListener.Get(btnBuyAndEquip).onClick=BuyAndEquip;
		// Both calls use the fashion left selected by Awake's loop.
		SetAttribute(mUIFashion);
		SetAnimation(mUIFashion);
	}

	void Update () 
	{
	}

	/// <summary>
	///  设置属性
	/// </summary>
	void SetAttribute(UiFashion mUIFashion)
	{
		// Each stat is a string. A line is added only when the stat differs from "0" (Description
		// differs from "empty"), and newlines go between lines, never before the first. Example:
		// Gold "0", Life "1", Slow "20" gives "生命上限: +1\n减速效果: -20%".
		string str=string.Empty;
		
		if(!mUIFashion.Gold.Equals("0"))
		{
			str="金币数量: +"+mUIFashion.Gold;
		}
		if(!mUIFashion.Life.Equals("0"))
		{
			if(string.IsNullOrEmpty(str))
			{
				str+="生命上限: +"+mUIFashion.Life;
			}
			else
			{
				str+="\n生命上限: +"+mUIFashion.Life;
			}
		}
		if(!mUIFashion.Slow.Equals("0"))
		{
			if(string.IsNullOrEmpty(str))
			{
				str+="减速效果: -"+mUIFashion.Slow+"%";
			}
			else
			{
				str+="\n减速效果: -"+mUIFashion.Slow+"%";
			}
		}
		if(!mUIFashion.Speed.Equals("0"))
		{
			if(string.IsNullOrEmpty(str))
			{
				str+="加速时间: +"+mUIFashion.Speed;
			}
			else
			{
				str+="\n加速时间: +"+mUIFashion.Speed;
			}
		}
		if(!mUIFashion.Description.Equals("empty"))
		{
			if(string.IsNullOrEmpty(str))
			{
				str+="特殊效果: +"+mUIFashion.Description;
			}
			else
			{
				str+="\n特殊效果: +"+mUIFashion.Description;
			}
		}
		
		m_Attribute.text=str;
	}


	/// <summary>
	///  设置动画
	/// </summary>
	void SetAnimation(UiFashion mUIFashion)
	{
		// Type is parsed as an integer index into the five-entry animations array.
		animations[System.Convert.ToInt32(mUIFashion.Type)].SetActive(true);
	}
	void BuyAndEquip(GameObject mGameobject)
	{
		// The result comes back through BuyAndEquipSucceed.
		mGunshiTest.Order(mUIFashion.ID);
	}

	public void BuyAndEquipSucceed()
	{
		// The download and the charge both start here. The buy button hides at once, without
		// waiting for CostCallback.
		DownLoadAnimationPrefab(mUIFashion.AssetBundleName,"clothes/");
		mGlobalMethod.Cost(mUIFashion.ID,CostCallback);
		NGUITools.SetActive(btnBuyAndEquip,false);
	}

	void CostCallback(Role mRole)
	{
		// A null role, or one with an empty name, ends the callback. Ownership, sound, the
		// achievement save and DeleteLoading are then all skipped.
		if(mRole==null||string.IsNullOrEmpty(mRole.name))
			return;
		SetOwnState();
		AudioController.Play("24002");
		AchievementConfig achievementConfig=new AchievementConfig()
		{
			_id=mUIFashion.ID+"1",
			AchievementId=mUIFashion.ID,
			Number=1,
			RoleId=Global.CurrentRole._id
		};
		mGlobalMethod.saveAchievement(achievementConfig,saveAchievementCallback);
		mGlobalMethod.DeleteLoading();
	}

	public void SetOwnState()
	{
		// Returns early if already owned, so Equip runs at most once per fashion here.
		if(mUIFashion.Own)
			return;
		mUIFashion.Own=true;
		Equip();
	}

	/// <summary>
	///  加载时装
	/// </summary>
	void DownLoadAnimationPrefab(string assetbundlename, string path)
	{
		// LoadSceneAction runs when the loader reports completion.
		DownloadUpdatePanelScript.Init.LoadScene(assetbundlename, path, LoadSceneAction);
	}

	void LoadSceneAction()
	{
		// Skips slots that already hold a prefab.
		if(Global.AnimationPrefabsInScene.ContainsKey(mUIFashion.Type))
			return;
		AddFashionGO(mUIFashion.AssetBundleName);
	}

	public void AddFashionGO(string FileName)
	{
		StartCoroutine(openLevel(FileName));
	}

	/// <summary>
	/// Stores the main asset only when it is a GameObject, and logs otherwise. Unload(false) frees the
	/// bundle but keeps the loaded prefab.
	/// </summary>
	IEnumerator openLevel(string FileName)
	{
		string filePath=FileLocalPath()+FileName;
		
		WWW  www=new WWW(filePath);
		yield return www;
		if (www.assetBundle == null)
		{
			Debug.LogError(www.error);
			www.Dispose();
			yield break;
		}
		if(www.assetBundle.mainAsset==null)
		{
			Debug.LogError(" main asset is null");
		}
		GameObject mGameObject=www.assetBundle.mainAsset as GameObject;
		if(mGameObject==null)
		{
			Debug.LogError("is null");
		}
		else
		{
			Global.AnimationPrefabsInScene[mUIFashion.Type] = mGameObject;
		}
		
		
		www.assetBundle.Unload(false);
		www.Dispose();
	}

	string FileLocalPath()
	{
		// The default is built from the process working directory. The Android and iOS checks
		// below replace it with fixed locations.
		string filePath="file://"+System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"Assetbundles"+System.IO.Path.DirectorySeparatorChar+"clothes"+System.IO.Path.DirectorySeparatorChar;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			filePath="file:///mnt/sdcard/Assetbundles/clothes/";
		}
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			filePath="file://"+Application.persistentDataPath+"/Assetbundles/clothes/";
		}
		return filePath;
	}

	void saveAchievementCallback(string mstr)
	{
		// Checked first so each achievement id is stored once, with the id as both key and value.
		if(!Global.CurrentRole.achievements.ContainsKey(mstr))
		{
			Global.CurrentRole.achievements.Add(mstr,mstr);
		}
	}

	/// <summary>
	/// 设置装备信息。
	/// </summary>
	void Equip()
	{
		mUIFashion.Dress=true;

		// HoldEntitys maps a slot Type to the equipped ID, and a new fashion replaces the old one
		// in the same slot.
		bool haveFashion=Global.CurrentRole.HoldEntitys.ContainsKey(mUIFashion.Type);
		if(!haveFashion)
		{
			Global.CurrentRole.HoldEntitys.Add(mUIFashion.Type,mUIFashion.ID);
		}
		else
		{
			Global.CurrentRole.HoldEntitys[mUIFashion.Type]=mUIFashion.ID;
		}
		SaveEntityConfig();
		// This is a second load request for the same bundle. LoadSceneAction skips it if the slot
		// already has a prefab.
		DownLoadAnimationPrefab(mUIFashion.AssetBundleName,"clothes/");
	}
		
	/// <summary>
	/// 保存当前身上的穿戴信息。
	/// </summary>
	void SaveEntityConfig()
	{
		// One fashion is kept per Type, and ZhuangBei's slot methods look these entries up by the
		// keys "0" to "4".
		if(Global.HaveFashions.ContainsKey(mUIFashion.Type))
		{
			Global.HaveFashions[mUIFashion.Type]=mUIFashion;
		}
		else
		{
			Global.HaveFashions.Add(mUIFashion.Type,mUIFashion);
		}
	}

	void Close(GameObject mGameobject){
		// Hides this whole panel object.
		this.transform.gameObject.SetActive(false);
	}
}
