// Replacement of NGUI's UIImageButton, written from the game's callers.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return mIsEnabled; }
		set
		{
			mIsEnabled = value;
			if (collider != null) collider.enabled = value;
		}
	}
}
