// Replacement of NGUI's UIInput, written from the game's callers: the typed text, shown on its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value;
			if (label != null) label.text = value;
		}
	}
}
