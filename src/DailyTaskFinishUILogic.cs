/*
 * Shows a small finish window. Closing it, by its button or by any other call to Close, runs
 * CloseBack once after the window is gone.
 */
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 日常任务完成
/// </summary>
public class DailyTaskFinishUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public DailyTaskFinishUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DailyTaskFinish;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_DAILYTASKFINISH_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 关闭时调用一次 (继续做下一个日常任务)
    /// </summary>
    public Action CloseBack;

    public override void Close()
    {
        // CloseBack is taken and cleared before base.Close, so it runs at most once even if Close
        // is called again. A callback that sets a new CloseBack keeps it for the next close.
        Action closeBack = CloseBack;
        CloseBack = null;
        base.Close();
        if (closeBack != null)
        {
            closeBack();
        }
    }
}
