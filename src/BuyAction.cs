using UnityEngine;

/// <summary>
/// 购买动作界面的标记：gunshiTest 看到它时更新界面上的金币数
/// </summary>
public class BuyAction : MonoBehaviour
{
}
