/*
 * Animation-event target: when the title animation ends, it shows FuBenBaseUILogic's item list if
 * that window exists and is open.
 */
using AldaRix.GameEngine;
using UnityEngine;

/// <summary>
/// 副本标题动画回调脚本
/// </summary>
public class FuBenTitleAnimation : MonoBehaviour
{
    /// <summary>
    /// 标题动画结束后调用整个动画结束
    /// </summary>
    public void TitleAnimationEnd()
    {
        if (FuBenBaseUILogic.Instance != null&&FuBenBaseUILogic.Instance.isOpen())
        {
            FuBenBaseUILogic.Instance.SetItemListVisible();
        }
    }
}
