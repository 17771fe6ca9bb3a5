/*
 * Switches the character between its skeleton children, keeping exactly one active and passing it
 * the animation, time scale and skin.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 人物动作：Ren的骨骼是子物体"Ren0"、"Ren1"…，一次只显示一个。
/// </summary>
public class RenDongZuo : MonoBehaviour
{
	private List<AnimalTest> mGuGe = new List<AnimalTest>();		//各骨骼的AnimalTest
	private int mNum;															//当前显示的骨骼

	void Awake ()
	{
		// Ren0, Ren1 and so on are looked up in turn, with the list length as the next index,
		// stopping at the first missing number.
		for (Transform t = transform.FindChild("Ren0"); t != null; t = transform.FindChild("Ren" + mGuGe.Count))
		{
			mGuGe.Add(t.GetComponent<AnimalTest>());
		}
	}

	void Start ()
	{
		GuGe_num(0);
	}

	//显示第num个骨骼，隐藏其它
	public void GuGe_num(int num)
	{
		mNum = num;
		for (int i = 0; i < mGuGe.Count; i++)
		{
			mGuGe[i].gameObject.SetActive(i == num);
		}
	}

	public void DongZuo(int num, string animation, float timeScale, string skin)
	{
		GuGe_num(num);
		mGuGe[num].SetAnimSkin(animation, timeScale, skin);
	}

	public void TimeScale(float timeScale)
	{
		mGuGe[mNum].TimeScale(timeScale);
	}
}
