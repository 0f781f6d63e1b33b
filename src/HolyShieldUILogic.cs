/*
 * Shows the player's holy shield level, HP and experience from the role data, and sends upgrade
 * requests. The upgrade button locks itself and sends the role ID on 737. RefreshUI, called once
 * the reply has updated the role data, unlocks the button and redraws. ShowShield also copies the
 * level and experience into the public m_Level and m_Exp.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 英雄远征(圣盾)
/// </summary>
public class HolyShieldUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ShieldLevel_Lbl = "ShieldLevel_Lbl";
    private const string n_ShieldHP_Lbl = "ShieldHP_Lbl";
    private const string n_ShieldExp_Lbl = "ShieldExp_Lbl";
    private const string n_UpgradeBtn = "UpgradeBtn";

    private const int CMD_SPR_HOLYSHIELD_UPGRADE = 737;

    private TMButton m_CloseBtn;
    private UILabel m_ShieldLevel_Lbl;
    private UILabel m_ShieldHP_Lbl;
    private UILabel m_ShieldExp_Lbl;

    public HolyShieldUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HolyShield;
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
        LoadUIByPath(UIConst.UI_HOLYSHIELD_PATH);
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
        m_ShieldLevel_Lbl = GetLabel(n_ShieldLevel_Lbl);
        m_ShieldHP_Lbl = GetLabel(n_ShieldHP_Lbl);
        m_ShieldExp_Lbl = GetLabel(n_ShieldExp_Lbl);
        TMButton upgrade = GetTMButton(n_UpgradeBtn);
        if (upgrade != null)
        {
            upgrade.MouseLeftButtonUp = OnUpgradeBtnClick;
        }
        ShowShield();
    }

    /// <summary>
    /// 升级圣盾: 回复 737 (QUERY_HolyShieldUpgradeRespond) 带新的圣盾和经验
    /// </summary>
    private void OnUpgradeBtnClick(GameObject go)
    {
        // While a request is pending, further clicks send nothing, so only one upgrade is in
        // flight per reply.
        if (m_IsLock)
        {
            return;
        }
        SetLock(true);
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_SPR_HOLYSHIELD_UPGRADE);
    }

    /// <summary>
    /// 主角的圣盾: 等级(HolyShieldID), 生命(上限没有给出时取 HolyShield 表的 ShieldHP), 经验
    /// </summary>
    private void ShowShield()
    {
        RoleData roleData = Global.Data.roleData;
        m_Level = roleData.HolyShieldID;
        m_Exp = roleData.HolyShieldExp;
        // m_Level and m_Exp are updated even when the labels are missing.
        if (m_ShieldLevel_Lbl == null)
        {
            return;
        }
        int hpMax = roleData.HolyShieldHPMax;
        // The table's HP maximum is used only when the role data gives none and the shield has a
        // level. For example, HolyShieldHPMax 0 at level 3 shows HP against HolyShieldData's value
        // for level 3, while level 0 shows HP/0.
        if (hpMax <= 0 && m_Level > 0)
        {
            hpMax = HolyShieldData.GetHolyShieldHPMax(m_Level);
        }
        m_ShieldLevel_Lbl.text = m_Level.ToString();
        m_ShieldHP_Lbl.text = string.Format("{0}/{1}", roleData.HolyShieldHP, hpMax);
        m_ShieldExp_Lbl.text = m_Exp.ToString();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 圣盾等级和经验
    /// </summary>
    public int m_Level;
    public int m_Exp;

    /// <summary>
    /// 自动升级中
    /// </summary>
    public bool m_IsAuto;

    /// <summary>
    /// 等待服务器回复时锁住按钮
    /// </summary>
    public bool m_IsLock;

    /// <summary>
    /// 升级的回复已写入主角数据: 增加的经验, 升级前的圣盾
    /// </summary>
    public void RefreshUI(int increaseExp, int oldHolyShieldID)
    {
        // Only this call releases the lock taken on click, and the redraw reads the updated role
        // data.
        SetLock(false);
        ShowShield();
    }

    public void SetIsAuto(bool isAuto)
    {
        m_IsAuto = isAuto;
    }

    public void SetLock(bool isLock)
    {
        m_IsLock = isLock;
    }
}
