/*
 * Shows one guild skill chosen through SetParam: its name, learned level, the cost of the next
 * level and the player's contribution. It also sends upgrade requests. On load, the level is read
 * from the role's learned-skill table. An upgrade reply goes through RefreshItem, which takes the
 * skill and level from the reply and redraws.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟技能详情: 技能的名字和学到的等级, 下一级要的战功和角色的战功; 升级 (CMD_SPR_BANGHUI_SKILLUP)
/// </summary>
public class FightTeamSkillDetailUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Level_Lbl = "Level_Lbl";
    private const string n_Cost_Lbl = "Cost_Lbl";
    private const string n_ZhanGong_Lbl = "ZhanGong_Lbl";
    private const string n_UpgradeBtn = "UpgradeBtn";

    private const int CMD_BANGHUI_SKILLUP = 1372;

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

    public override void SetParam(object param)
    {
        // Only an int parameter is accepted; any other value leaves m_SkillID unchanged.
        if (param is int)
        {
            m_SkillID = (int)param;
        }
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
        GetTMButton(n_UpgradeBtn).MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_SkillID), CMD_BANGHUI_SKILLUP);
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_SkillLevel = SkillLevel(m_SkillID);
        ShowSkill();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 学到的等级, 没学过为0
    /// </summary>
    public static int SkillLevel(int skillID)
    {
        int level = 0;
        if (null != Global.Data.roleData.LearnBangHuiSkill)
        {
            // TryGetValue leaves level at 0 when the skill is absent, so an unlearned skill and a
            // missing table both read 0.
            Global.Data.roleData.LearnBangHuiSkill.TryGetValue(skillID, out level);
        }
        return level;
    }

    private void ShowSkill()
    {
        ZhanMengJiNengVO vo = ConfigVO<ZhanMengJiNengVO>.Instance.GetData(m_SkillID);
        GetLabel(n_Name_Lbl).text = null != vo ? vo.Name : string.Empty;
        GetLabel(n_Level_Lbl).text = m_SkillLevel.ToString();
        // The cost grows linearly: with ZhanGong 50 at level 2, the next level costs 50 × 3 = 150.
        // An unknown skill ID shows an empty name and cost.
        GetLabel(n_Cost_Lbl).text = null != vo ? (vo.ZhanGong * (m_SkillLevel + 1)).ToString() : string.Empty;
        GetLabel(n_ZhanGong_Lbl).text = Global.Data.roleData.BangGong.ToString();
    }

    /// <summary>
    /// 升级的战盟技能和等级
    /// </summary>
    public int m_SkillID;
    public int m_SkillLevel;

    /// <summary>
    /// 战盟技能升级结果: 成功时显示新等级, 失败时提示
    /// </summary>
    public void RefreshItem(BangHuiSkillUpgradeRes res)
    {
        if (res == null)
        {
            return;
        }
        // A negative Ret is shown as the failure text plus the code, and the displayed level stays
        // as it was.
        if (res.Ret < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + res.Ret);
            return;
        }
        m_SkillID = res.SkillID;
        m_SkillLevel = res.RetLev;
        ShowSkill();
    }
}
