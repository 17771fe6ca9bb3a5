// Replacement of NGUI's TweenScale, written from the game's callers.
using UnityEngine;

public class TweenScale : UITweener
{
	Vector3 mFrom;
	Vector3 mTo;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.mFrom = go.transform.localScale;
		tween.mTo = scale;
		return tween;
	}

	protected override void Sample(float factor)
	{
		transform.localScale = mFrom + (mTo - mFrom) * factor;
	}
}
