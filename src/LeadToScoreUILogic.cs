using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 好评引导
/// </summary>
public class LeadToScoreUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public LeadToScoreUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LeadToScore;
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
        LoadUIByPath(UIConst.UI_LEADTOSCORE_PATH);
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
    /// 引导去提升的原因
    /// </summary>
    public enum LeadToScoreType
    {
        ActiveMountSkin,
        TouXianLV,
    }

    public LeadToScoreType m_Type;
    public int m_Param;

    /// <summary>
    /// 显示提升引导 (激活坐骑皮肤 / 转职后去练级)
    /// </summary>
    public static void CheckAndShowLeadUI(LeadToScoreType type, int param = 0)
    {
        LeadToScoreUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LeadToScore) as LeadToScoreUILogic;
        if (ui == null)
        {
            return;
        }
        ui.m_Type = type;
        ui.m_Param = param;
        if (!ui.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LeadToScore, true, false, true, true);
        }
    }
}
