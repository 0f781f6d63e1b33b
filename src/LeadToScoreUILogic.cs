/*
 * Runs a prompt that asks the player to rate the game. CheckAndShowLeadUI is the entry point: it
 * stores the reason and parameter on the window instance and opens it, unless the go button was
 * pressed before, which PlayerPrefs remembers across sessions. When the layout has loaded,
 * OnUILoadFinish shows only the child named after the reason and fills the parameter label only
 * for TouXianLV.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 好评引导: 转职 (到第几转) 或激活坐骑皮肤后请玩家去评价; 去评价的按钮打开评价页 (系统参数 PingJiaURL), 评价过就不再显示
/// </summary>
public class LeadToScoreUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_GoBtn = "GoBtn";
    private const string n_Param_Lbl = "Param_Lbl";

    /// <summary>
    /// 评价过 (PlayerPrefs)
    /// </summary>
    private const string DoneKey = "LeadToScoreDone";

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
        GetTMButton(n_GoBtn).MouseLeftButtonUp = OnGoBtnClick;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Children are found by the enum member names, so renaming a member also needs the
        // matching layout object renamed.
        GetGameObject(LeadToScoreType.TouXianLV.ToString()).SetActive(m_Type == LeadToScoreType.TouXianLV);
        GetGameObject(LeadToScoreType.ActiveMountSkin.ToString()).SetActive(m_Type == LeadToScoreType.ActiveMountSkin);
        // Example: TouXianLV with param 3 shows "3"; ActiveMountSkin blanks the label whatever
        // param was passed.
        GetLabel(n_Param_Lbl).text = m_Type == LeadToScoreType.TouXianLV ? m_Param.ToString() : string.Empty;
    }

    /// <summary>
    /// 去评价
    /// </summary>
    private void OnGoBtnClick(GameObject go)
    {
        // Saved before the URL is opened, so the prompt stays suppressed whatever happens on the
        // page.
        PlayerPrefs.SetInt(DoneKey, 1);
        Msdk.WGPlatform.Instance.WGOpenUrl(ConfigSystemParam.GetSystemParamByName("PingJiaURL"));
        Close();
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
        // Without an instance, or once the player has gone to rate, the call does nothing and the
        // type and param are left unchanged.
        if (ui == null || PlayerPrefs.GetInt(DoneKey, 0) == 1)
        {
            return;
        }
        ui.m_Type = type;
        ui.m_Param = param;
        // Only a closed window is opened. An open window gets the new type and param but keeps its
        // current display.
        if (!ui.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LeadToScore, true, false, true, true);
        }
    }
}
