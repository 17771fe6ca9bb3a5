// Replacement of NGUI's TweenPosition, written from the game's callers.
using UnityEngine;

/// <summary>
/// Unlike NGUI's TweenPosition, whose from and to are public, this stub keeps them private and sets
/// them only in Begin.
/// </summary>
public class TweenPosition : UITweener
{
	Vector3 mFrom;
	Vector3 mTo;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.mFrom = go.transform.localPosition;
		tween.mTo = pos;
		return tween;
	}

	protected override void Sample(float factor)
	{
		transform.localPosition = mFrom + (mTo - mFrom) * factor;
	}
}
