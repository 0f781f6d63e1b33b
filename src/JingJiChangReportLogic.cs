/*
 * Arena report window. Open loads the prefab and requests the own detail (with argument 0) and the
 * challenge info. The replies arrive through DisplayMyInfo and DisplayMyReport, which keep the
 * data and write it into labels.
 */
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 竞技场战报
/// </summary>
public class JingJiChangReportLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public JingJiChangReportLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_JingJiChangReport;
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
        LoadUIByPath(UIConst.UI_JINGJICHANGREPORT_PATH);
        OpenForm();
        GameInstance.Game.SpriteJingJiDetailCmd(0);
        GameInstance.Game.SpriteJingJiChallengeInfoCmd();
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

    public JingJiDetailData m_MyInfo;
    public List<JingJiChallengeInfoData> m_Reports = new List<JingJiChallengeInfoData>();

    /// <summary>
    /// 自己的名次
    /// </summary>
    public void DisplayMyInfo(JingJiDetailData data)
    {
        m_MyInfo = data;
        // A null detail blanks the rank label.
        GetLabel("MyRank").text = null != data ? data.AwardRank.ToString() : string.Empty;
    }

    /// <summary>
    /// 战报: 每一战一行, 对手, 胜负, 这一战以后的名次
    /// </summary>
    public void DisplayMyReport(List<JingJiChallengeInfoData> list)
    {
        m_Reports = list ?? new List<JingJiChallengeInfoData>();
        for (int i = 0; i < m_Reports.Count; i++)
        {
            // Row i uses the child path ReportGrid/Report{i}, so the prefab needs one such row for
            // each report; rows past the end of the list are left as they were.
            string row = "ReportGrid/Report" + i + "/";
            GetLabel(row + "Name").text = m_Reports[i].roleName;
            // Only isWin 1 counts as a win; every other value shows Lose.
            GetGameObject(row + "Win").SetActive(m_Reports[i].isWin == 1);
            GetGameObject(row + "Lose").SetActive(m_Reports[i].isWin != 1);
            GetLabel(row + "Rank").text = m_Reports[i].ranking.ToString();
        }
    }
}
