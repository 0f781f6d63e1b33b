using AldaRix.GameEngine.Logic;
using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 竞技场
/// </summary>
public class JingJiChangLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public JingJiChangLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_JingJiChang;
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
        LoadUIByPath(UIConst.UI_JINGJICHANG_PATH);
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
        PlayZone.GetInstance().ShowArenaWindow();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 上一场挑战后名次的变化, 以及是否提示名次上升
    /// </summary>
    public static int RankingChange = 0;
    public static bool ChangeHint = false;

    public JingJiDetailData m_DetailData;
    public JingJiTimesData m_TimesData;
    public List<JingJiChallengeInfoData> m_ChallengeList = new List<JingJiChallengeInfoData>();
    public RoleData4Selector m_ShowRole;

    /// <summary>
    /// 竞技场详情: 自己的名次 (1000名以后不显示名次)
    /// </summary>
    public void ReceiveJingJiDetailData(JingJiDetailData data)
    {
        m_DetailData = data;
        GetLabel("MyRank").text = data.AwardRank > 1000 ? TMLocalization.Get("STR_MINGYIHOU6149") : data.AwardRank.ToString();
    }

    public void RefreshData(JingJiTimesData data)
    {
        m_TimesData = data;
    }

    /// <summary>
    /// 挑战记录 (战报的新旧标记)
    /// </summary>
    public void refreshFlag(List<JingJiChallengeInfoData> list)
    {
        m_ChallengeList = list ?? new List<JingJiChallengeInfoData>();
    }

    public void ShowItemModels(RoleData4Selector data)
    {
        m_ShowRole = data;
    }

    /// <summary>
    /// 挑战胜利的动效
    /// </summary>
    public void ShowWinEffect()
    {
        GameObject effect = GetGameObject("WinEffect");
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
