using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 可隐藏界面基类: a window that stays open and is only hidden or shown again, so a later hint
/// reuses the loaded layout (e.g. the goods-gained hint).
/// </summary>
public class HideBaseLogic : TMUIBase
{
    private bool m_bHidden = false;

    public HideBaseLogic()
    {
    }

    /// <summary>
    /// 是否处于隐藏状态
    /// </summary>
    public bool IsHidden
    {
        get { return m_bHidden; }
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    protected void ShowControl()
    {
        m_bHidden = false;
        bSetVisible = true;
    }

    /// <summary>
    /// 隐藏界面 (the window stays open)
    /// </summary>
    protected void HideControl()
    {
        m_bHidden = true;
        bSetVisible = false;
    }

    public override void Close()
    {
        m_bHidden = false;
        base.Close();
    }
}
