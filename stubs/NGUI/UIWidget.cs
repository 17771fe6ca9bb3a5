// Replacement of NGUI's UIWidget, written from the game's callers: the base of UILabel and UISprite.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; }
	}

	public void MakePixelPerfect()
	{
		// NGUI sizes the widget to its image's pixels; without art there is no size to take.
	}
}
