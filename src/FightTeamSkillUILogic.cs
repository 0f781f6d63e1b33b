/*
 * Lists every guild skill from the config table together with the level the role has learned.
 * Clicking a row opens the detail window for that skill, with the skill ID passed as the window
 * parameter. The rows are built once, when the layout finishes loading, and nothing here rebuilds
 * them after an upgrade.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟技能: 各技能 (ZhanMengJiNeng.xml) 和学到的等级 (roleData.LearnBangHuiSkill); 点一个打开它的详情
/// </summary>
public class FightTeamSkillUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_SkillGrid = "SkillGrid";
    private const string n_SkillItem = "SkillItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Level_Lbl = "Level_Lbl";

    private TMButton m_CloseBtn;

    public FightTeamSkillUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UiWindows_FightTeamBoss;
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
        LoadUIByPath(UIConst.UI_FIGHTTEAMSKILL_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetGameObject(n_SkillItem).SetActive(false);
        GameObject grid = GetGameObject(n_SkillGrid);
        TMTools.ClearAllChild(grid.transform);
        ListView<ZhanMengJiNengVO> skills = ConfigVO<ZhanMengJiNengVO>.Instance.GetDataList();
        for (int i = 0; i < skills.Count; i++)
        {
            // skillID is copied into a local inside the loop, so each click delegate opens its own
            // skill rather than the last one.
            int skillID = skills[i].ID;
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_SkillItem));
            go.name = skillID.ToString();
            go.SetActive(true);
            GetLabel(n_Name_Lbl, go).text = skills[i].Name;
            // Levels come from the same lookup the detail window uses, so unlearned skills show 0.
            GetLabel(n_Level_Lbl, go).text = FightTeamSkillDetailUILogic.SkillLevel(skillID).ToString();
            UIEventListener.Get(go).onClick = delegate(GameObject item)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamSkillDetailUI, true, false, true, true, skillID);
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }
}
