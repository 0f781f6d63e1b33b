using UnityEngine;

/// <summary>
/// 扭曲后期效果 (挂在主摄像机上): 离开场景时去掉.
/// </summary>
public class Distort : MonoBehaviour
{
}
