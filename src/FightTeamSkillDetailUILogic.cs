using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟技能详情
/// </summary>
public class FightTeamSkillDetailUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FightTeamSkillDetailUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamSkillDetailUI;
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
        LoadUIByPath(UIConst.UI_FIGHTTEAMSKILLDETAIL_PATH);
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
    /// 升级的战盟技能和等级
    /// </summary>
    public int m_SkillID;
    public int m_SkillLevel;

    /// <summary>
    /// 战盟技能升级结果: 成功时记下新等级, 失败时提示
    /// </summary>
    public void RefreshItem(BangHuiSkillUpgradeRes res)
    {
        if (res == null)
        {
            return;
        }
        if (res.Ret < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + res.Ret);
            return;
        }
        m_SkillID = res.SkillID;
        m_SkillLevel = res.RetLev;
    }
}
