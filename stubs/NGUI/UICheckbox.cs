// Replacement of NGUI's UICheckbox, written from the game's callers: toggled by clicks, checked at
// Start when startsChecked; checking one unchecks the other boxes under radioButtonRoot, and a checked
// radio box stays checked when clicked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public bool startsChecked;
	public Transform radioButtonRoot;
	public OnStateChange onStateChange;
	bool mChecked;

	void Start()
	{
		if (startsChecked) Set(true);
	}

	void OnClick()
	{
		if (!mChecked || radioButtonRoot == null) Set(!mChecked);
	}

	void Set(bool state)
	{
		if (state == mChecked) return;
		if (state && radioButtonRoot != null)
		{
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
			{
				if (other != this) other.Set(false);
			}
		}
		mChecked = state;
		if (onStateChange != null) onStateChange(state);
	}
}
