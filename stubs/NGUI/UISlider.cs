// Replacement of NGUI's UISlider, written from the game's callers.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = value; }
	}
}
