using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 我要举报
/// </summary>
public class JuBaoUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public JuBaoUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JuBaoUI;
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
        LoadUIByPath(UIConst.UI_JUBAO_PATH);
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
    /// 举报的场合 (JuBaoWinType) 和被举报的角色
    /// </summary>
    public int m_WinType;
    public int m_RoleID;

    public void InitWinType(int winType, int roleID)
    {
        m_WinType = winType;
        m_RoleID = roleID;
    }

    /// <summary>
    /// 举报成功
    /// </summary>
    public void Success()
    {
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        Close();
    }

    /// <summary>
    /// 举报冷却中, 还要 seconds 秒
    /// </summary>
    public void Cooling(int seconds)
    {
        Super.HintMainText(UIHelper.FormatSecs(seconds));
    }
}
