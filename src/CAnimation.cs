using UnityEngine;

/// <summary>
/// 界面上的提示动画 (帮助、自动寻路): 显示时播放, 由所在的界面显示或隐藏它的对象.
/// </summary>
public class CAnimation : MonoBehaviour
{
}
