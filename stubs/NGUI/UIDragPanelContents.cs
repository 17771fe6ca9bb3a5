// Replacement of NGUI's UIDragPanelContents, written from the game's callers: hands the OnPress and
// OnDrag messages it gets to draggablePanel (the panel it is under when none is set).
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start()
	{
		for (Transform t = transform; draggablePanel == null && t != null; t = t.parent) draggablePanel = t.GetComponent<UIDraggablePanel>();
	}

	void OnPress(bool pressed)
	{
		draggablePanel.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		draggablePanel.Drag(delta);
	}
}
