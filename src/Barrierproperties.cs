using UnityEngine;

/// <summary>
/// 关卡属性：挂在关卡的 "Barrierproperties" 物体上
/// </summary>
public class Barrierproperties : MonoBehaviour
{
	public int level_num;
	public int chapter_num;
}
