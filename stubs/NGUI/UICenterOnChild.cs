// Replacement of NGUI's UICenterOnChild, written from the game's callers: at Start and whenever its
// draggable panel's drag ends, springs the panel so the nearest active child sits where the panel's
// centre started, and raises onFinished when the spring arrives.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
	UIDraggablePanel mPanel;
	Vector3 mCenter;

	public GameObject centeredObject { get; private set; }

	void Start()
	{
		for (Transform t = transform; mPanel == null; t = t.parent) mPanel = t.GetComponent<UIDraggablePanel>();
		mCenter = mPanel.transform.localPosition;
		mPanel.onDragFinished += Recenter;
		Recenter();
	}

	void Recenter()
	{
		GameObject nearest = null;
		Vector3 offset = Vector3.zero;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			Vector3 d = mCenter - InPanelParent(child);
			if (d.x * d.x + d.y * d.y >= best) continue;
			best = d.x * d.x + d.y * d.y;
			offset = d;
			nearest = child.gameObject;
		}
		if (nearest == null) return;
		centeredObject = nearest;
		SpringPanel spring = mPanel.GetComponent<SpringPanel>();
		if (spring == null) spring = mPanel.gameObject.AddComponent<SpringPanel>();
		spring.target = mPanel.transform.localPosition + offset;
		spring.mOnFinished = Finished;
		spring.enabled = true;
	}

	// Where t is in the space the panel moves in.
	Vector3 InPanelParent(Transform t)
	{
		Vector3 p = t.localPosition;
		for (Transform a = t.parent; a != mPanel.transform.parent; a = a.parent)
		{
			Vector3 s = a.localScale;
			p = a.localPosition + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}
		return p;
	}

	void Finished()
	{
		if (onFinished != null) onFinished();
	}
}
