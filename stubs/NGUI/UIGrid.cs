// Replacement of NGUI's UIGrid, written from the game's callers: lays the active children out in one
// row of cells (NGUI's default arrangement) on the Update after repositionNow is set.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		int cell = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(cellWidth * cell++, 0f, child.localPosition.z);
		}
	}
}
