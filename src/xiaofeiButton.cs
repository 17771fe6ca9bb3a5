/*
 * Seeds Global.CurrentRole.money from the "goldNum" label at start; on click, sends a Cost request
 * for entity "1001" through GlobalMethod when money is at least 10.
 */
using UnityEngine;

public class xiaofeiButton : MonoBehaviour
{

	public GameObject MGlod ;
	GlobalMethod myTest;
	public UILabel mUILabel;
	void Awake()
	{
		if(MGlod==null)
		{
			MGlod=GameObject.Find("goldNum");
		}
		mUILabel=MGlod.GetComponent<UILabel>();

	}

	void Start ()
	{
		// Throws if the label text is not numeric.
		Global.CurrentRole.money =System.Convert.ToInt32(mUILabel.text);
	}

	void Update ()
	{
	
	}
	/// <summary>
	/// 用于点击调用, 花费
	/// </summary>
	void OnClick ()
	{
		myTest=GameObject.Find("UI Root (2D)").GetComponent<GlobalMethod>();
		int count=10;
		if (Global.CurrentRole.money>=count)
		{
			myTest.Cost("1001",new System.Action<Role>(huidiao));
		}
	}
	void huidiao(Role mTestRole)
	{
	}
}
