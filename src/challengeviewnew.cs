/*
 * Removes a row and asks the UIGrid on its parent to lay out the rest again.
 */
using UnityEngine;

/// <summary>
/// 挑战列表：删除一行并重新排列
/// </summary>
public class challengeviewnew : MonoBehaviour
{
	public void UpdatePlayerPanelGrid(GameObject row)
	{
		UIGrid grid = row.transform.parent.GetComponent<UIGrid>();
		Destroy(row);
		grid.repositionNow = true;
	}
}
