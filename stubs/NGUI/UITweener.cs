// Replacement of NGUI's UITweener, written from the game's callers: the base of the tweens. A tween
// runs over real (unscaled) time, then disables itself and calls onFinished once.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);

	public OnFinished onFinished;
	float mDuration;
	float mElapsed;
	float mLast;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.mDuration = duration;
		tween.mElapsed = 0f;
		tween.mLast = Time.realtimeSinceStartup;
		tween.enabled = true;
		return tween;
	}

	protected abstract void Sample(float factor);

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		mElapsed += now - mLast;
		mLast = now;
		float factor = mDuration > 0f ? System.Math.Min(1f, mElapsed / mDuration) : 1f;
		Sample(factor);
		if (factor < 1f) return;
		OnFinished finished = onFinished;
		onFinished = null;
		enabled = false;
		if (finished != null) finished(this);
	}
}
