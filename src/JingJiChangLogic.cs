/*
 * Full-screen arena window. After the prefab loads, it wires the close, award and report buttons
 * and calls PlayZone.ShowArenaWindow. Replies arrive through ReceiveJingJiDetailData, RefreshData,
 * refreshFlag and ShowItemModels; each stores its data and, where it is shown, updates labels.
 * Each challenge button sends that opponent's role id and ranking.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 竞技场: 自己的名次, 今天还能挑战的次数, 可挑战的对手(Challenger0..2, 各有名字, 名次和挑战按钮), 奖励和战报
/// </summary>
public class JingJiChangLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_BtnAward = "BtnAward";
    private const string n_BtnReport = "BtnReport";
    private const string n_Challenger = "Challenger";
    private const int ChallengerCount = 3;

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
        // Reopening closes first, so the window always starts from a fresh load.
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
        GetTMButton(n_BtnAward).MouseLeftButtonUp = (GameObject go) => DalbeNo.UI(E_UIWindows_Type.E_UIWindow_JingJiChangAward, true, false);
        GetTMButton(n_BtnReport).MouseLeftButtonUp = (GameObject go) => DalbeNo.UI(E_UIWindows_Type.E_UIWindow_JingJiChangReport, true, false);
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
    /// 竞技场详情: 自己的名次 (1000名以后不显示名次) 和可挑战的对手
    /// </summary>
    public void ReceiveJingJiDetailData(JingJiDetailData data)
    {
        m_DetailData = data;
        // Example: AwardRank 1001 shows the localized text, while 1000 shows "1000".
        GetLabel("MyRank").text = data.AwardRank > 1000 ? TMLocalization.Get("STR_MINGYIHOU6149") : data.AwardRank.ToString();
        for (int i = 0; i < ChallengerCount; i++)
        {
            GameObject row = GetGameObject(n_Challenger + i);
            // Up to three opponents fill rows Challenger0..2 by index. With two opponents,
            // Challenger2 is hidden, and a null list hides all three.
            PlayerJingJiMiniData player = (data.beChallengerData != null && i < data.beChallengerData.Count) ? data.beChallengerData[i] : null;
            row.SetActive(player != null);
            if (player == null)
            {
                continue;
            }
            GetLabel("Name", row).text = player.roleName;
            GetLabel("Rank", row).text = player.ranking.ToString();
            // player is declared inside the loop, so each button's handler captures its own
            // opponent; each refresh replaces the earlier handler.
            GetTMButton("BtnChallenge", row).MouseLeftButtonUp = (GameObject go) =>
            {
                GameInstance.Game.SpriteJingJiRequestChallengeCmd(player.roleId, player.ranking);
            };
        }
    }

    /// <summary>
    /// 今天的挑战次数: 剩余/免费次数
    /// </summary>
    public void RefreshData(JingJiTimesData data)
    {
        m_TimesData = data;
        // Example: 5 free challenges with 2 used shows "3/5".
        GetLabel("ChallengeNum").text = string.Format("{0}/{1}", data.freeChallengeNum - data.useFreeChallengeNum, data.freeChallengeNum);
    }

    /// <summary>
    /// 挑战记录 (战报的新旧标记)
    /// </summary>
    public void refreshFlag(List<JingJiChallengeInfoData> list)
    {
        // A null list is stored as empty, so later reads need no null check.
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
            // Deactivating first makes the activation take effect again when the effect is already
            // visible.
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
