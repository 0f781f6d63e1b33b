/*
 * Runs the report window. InitWinType has to set the occasion and the target role, because the
 * submit handler joins those with the typed content and the sender's RoleID into one
 * colon-separated string sent under CMD_JUBAO. Success shows a localized hint and closes the
 * window. Cooling only shows the remaining time formatted by UIHelper and leaves the window open.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 我要举报: 被举报的角色, 举报的内容; 提交 (15138)
/// </summary>
public class JuBaoUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_ContentInput = "ContentInput";
    private const string n_SubmitBtn = "SubmitBtn";

    private const int CMD_JUBAO = 15138;

    private TMButton m_CloseBtn;
    private UIInput m_ContentInput;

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
        m_ContentInput = GetUIInput(n_ContentInput);
        GetTMButton(n_SubmitBtn).MouseLeftButtonUp = OnSubmitBtnClick;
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
        RoleData roleData = Global.FindRoleDataByID(roleID);
        // Falls back to the numeric id when the role is not in local data; for example, an unknown
        // role 10023 shows "10023".
        GetLabel(n_Name_Lbl).text = null != roleData ? roleData.RoleName : roleID.ToString();
    }

    /// <summary>
    /// 提交: "角色ID:场合:被举报的角色ID:内容"
    /// </summary>
    private void OnSubmitBtnClick(GameObject go)
    {
        // Example: sender 5, occasion 2, target 10023 and content "abc" give "5:2:10023:abc". If
        // InitWinType was never called, its two fields stay at 0.
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}:{3}", Global.Data.RoleID, m_WinType, m_RoleID, m_ContentInput.value), CMD_JUBAO);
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
