/*
 * Marriage window. After the prefab loads, InitUI shows either the single group or the married
 * group from the marriage system's data and sets the wedding banquet button. That button opens the
 * wedding party window. GetOtherRoleInfo stores the spouse's role data and shows the spouse's
 * name.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 缘分
/// </summary>
public class YuanFenUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public YuanFenUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_YuanFenUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_YUANFEN_PATH);
        OpenForm();
    }

    /// <summary>
    /// The banquet button is fetched as a plain GameObject, so it is wired through
    /// UIEventListener's onClick instead of a TMButton handler.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        GameObject juBan = GetGameObject("JuBanWeddingPartyBtn");
        if (juBan != null)
        {
            UIEventListener.Get(juBan).onClick = OnJuBanWeddingPartyBtnClick;
        }
    }

    /// <summary>
    /// 举办婚宴: 婚宴界面的预订页
    /// </summary>
    private void OnJuBanWeddingPartyBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_WeddingParty);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 配偶的角色数据(查看配偶时服务器给的)
    /// </summary>
    public RoleData SpouseRoleData;

    /// <summary>
    /// 已结婚
    /// </summary>
    public bool IsMarry()
    {
        MarriageData data = MarrySystemUIManager.mMarriageData;
        // A null marriage record, or a byMarrytype of 0 or below, counts as not married.
        return data != null && data.byMarrytype > 0;
    }

    /// <summary>
    /// 按婚姻数据刷新界面
    /// </summary>
    public void InitUI()
    {
        // The two groups are set to opposite states, so exactly one shows when both exist.
        bool marry = IsMarry();
        GameObject single = GetGameObject("SingleObj");
        if (single != null)
        {
            single.SetActive(!marry);
        }
        GameObject married = GetGameObject("MarryObj");
        if (married != null)
        {
            married.SetActive(marry);
        }
        CheckIsDisplayJuBanWeddingPartyBtnState();
    }

    /// <summary>
    /// 配偶的角色数据到了
    /// </summary>
    public void GetOtherRoleInfo(RoleData roleData)
    {
        SpouseRoleData = roleData;
        UILabel name = GetLabel("SpouseName_Lbl");
        // A null role still replaces SpouseRoleData but leaves the name label unchanged.
        if (name != null && roleData != null)
        {
            name.text = roleData.RoleName;
        }
    }

    /// <summary>
    /// 举办婚宴按钮：已婚且没有举办、预订婚宴时显示
    /// </summary>
    public void CheckIsDisplayJuBanWeddingPartyBtnState()
    {
        GameObject btn = GetGameObject("JuBanWeddingPartyBtn");
        if (btn != null)
        {
            // All three conditions must hold. For example, a married player whose banquet is
            // already booked does not see the button.
            btn.SetActive(IsMarry() && !WeddingPartyManager.isJuBanWeddingParty() && !WeddingPartyManager.isYuDingWeddingParty());
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitUI();
    }
}
