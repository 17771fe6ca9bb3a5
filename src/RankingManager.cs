using UnityEngine;

/// <summary>
/// 排行榜的一行：Labels[0] 排名，[1] 名字，[2] 积分
/// </summary>
public class RankingManager : MonoBehaviour
{
	public UILabel[] Labels;

	public void SetRoleConfig(Role role)
	{
		// 排名取行的名字（调用者已写成 "07" 这样的格式）
		Labels[0].text = name;
		Labels[1].text = role.name;
		Labels[2].text = role.Score.ToString();
	}
}
