/*
 * Daily gold dungeon panel showing the gold earned in the current run. Loading resets the label to
 * 0. RefreshMoney stores and shows a new amount. SetCopyTargetState only stores the target data
 * and state and does not show them.
 */
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 日常金币副本任务面板
/// </summary>
public class RiChangJinBiTaskLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public RiChangJinBiTaskLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JinBiTask;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_RICHANGJINBITASK_PATH);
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

    public int m_Money;
    public FuBenTargetData m_TargetData;
    public int m_TargetState;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Each load starts at 0 so an amount from an earlier run does not stay on screen.
        RefreshMoney(0);
    }

    /// <summary>
    /// 这次得到的金币
    /// </summary>
    public void RefreshMoney(int money)
    {
        m_Money = money;
        GetLabel("MoneyLabel").text = money.ToString();
    }

    public void SetCopyTargetState(FuBenTargetData data, int state)
    {
        m_TargetData = data;
        m_TargetState = state;
    }
}
