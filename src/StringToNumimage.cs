/*
 * Shows a text as one sprite per character. It reuses the sprites from the last call, adds missing
 * ones and destroys extras. For example, "5" then "120" adds num1 and num2, and "7" afterwards
 * destroys two sprites.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 把数字文本显示为图片：每个字符一个精灵（精灵名即该字符），放在 TargeTransform 下（未设置时放在自身下）
/// </summary>
public class StringToNumimage : MonoBehaviour
{
	public Transform TargeTransform;
	private List<UISprite> mSprites = new List<UISprite>();

	public void SetNumToImage(string num)
	{
		Transform target = TargeTransform != null ? TargeTransform : transform;
		for (int i = 0; i < num.Length; i++)
		{
			// The list grows one step at a time, so i equals Count exactly when the slot is
			// missing.
			if (i == mSprites.Count)
			{
				GameObject digit = new GameObject("num" + i);
				digit.transform.parent = target;
				digit.transform.localPosition = Vector3.zero;
				digit.transform.localScale = Vector3.one;
				mSprites.Add(digit.AddComponent<UISprite>());
			}
			mSprites[i].spriteName = num.Substring(i, 1);
		}
		// 多余的精灵（上次的数字更长）删除
		while (mSprites.Count > num.Length)
		{
			Destroy(mSprites[num.Length].gameObject);
			mSprites.RemoveAt(num.Length);
		}
	}
}
