/*
 * Returns the ChallengeWin object it holds.
 */
using UnityEngine;

/// <summary>
/// 挑战界面：持有挑战窗口
/// </summary>
public class challengeInterfaceUI : MonoBehaviour
{
	public GameObject ChallengeWin;

	public GameObject GetChallengeWin()
	{
		return ChallengeWin;
	}
}
