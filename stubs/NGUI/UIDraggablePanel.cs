// Replacement of NGUI's UIDraggablePanel, written from the game's callers: dragged through the
// UIDragPanelContents under it, it moves by the drag and raises onDragFinished on release.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	internal void Press(bool pressed)
	{
		if (!pressed && onDragFinished != null) onDragFinished();
	}

	internal void Drag(Vector2 delta)
	{
		transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}
