// Replacement of NGUI's SpringPanel, written from the game's callers: while enabled it springs its
// panel's local position to target over real time, then disables itself.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	internal OnFinished mOnFinished;
	float mLast;

	void OnEnable()
	{
		mLast = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		Vector3 pos = transform.localPosition;
		pos = pos + (target - pos) * System.Math.Min(1f, 8f * (now - mLast));
		mLast = now;
		Vector3 left = target - pos;
		if (left.x * left.x + left.y * left.y + left.z * left.z > 0.01f)
		{
			transform.localPosition = pos;
			return;
		}
		transform.localPosition = target;
		enabled = false;
		if (mOnFinished != null) mOnFinished();
	}
}
