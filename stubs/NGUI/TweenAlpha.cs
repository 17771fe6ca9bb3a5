// Replacement of NGUI's TweenAlpha, written from the game's callers: fades the object's (or its first
// child's) widget.
using UnityEngine;

public class TweenAlpha : UITweener
{
	UIWidget mWidget;
	float mFrom;
	float mTo;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.mWidget = go.GetComponentInChildren<UIWidget>();
		tween.mFrom = tween.mWidget != null ? tween.mWidget.alpha : alpha;
		tween.mTo = alpha;
		return tween;
	}

	protected override void Sample(float factor)
	{
		if (mWidget != null) mWidget.alpha = mFrom + (mTo - mFrom) * factor;
	}
}
