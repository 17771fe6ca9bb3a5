using UnityEngine;

/// <summary>
/// 回复的生命图标
/// </summary>
public class ReplyPower : MonoBehaviour
{
	public int i;
}
