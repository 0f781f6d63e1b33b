using UnityEngine;

/// <summary>
/// 登录界面的服务条款入口: 点开时显示条款确认
/// </summary>
public class FuWuTiaoKuanRuKou : MonoBehaviour
{
    /// <summary>
    /// 条款确认正在显示
    /// </summary>
    public bool FuWuTiaoKuanIsOpen = false;

    void OnClick()
    {
        if (!FuWuTiaoKuanIsOpen)
        {
            FuWuTiaoKuanQuestLogic.OpenFuWuTiaoKuanQuestDialog(gameObject);
        }
    }
}
