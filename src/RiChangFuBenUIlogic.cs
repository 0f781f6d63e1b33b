/*
 * Daily dungeon list window with one row per entry of m_Dungeons. ShowDungeons runs on load and on
 * SetChooseType. For each row it picks the activity whose level range contains the role's level,
 * fills in its name and today's entry count against the limit, and points the row button at the
 * matching page.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 日常副本
/// </summary>
public class RiChangFuBenUIlogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public RiChangFuBenUIlogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_RiChangFuBenUIlogic;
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
        LoadUIByPath(UIConst.UI_RICHANGFUBEN_PATH);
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
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 选中的日常副本种类
    /// </summary>
    public int m_ChooseType;

    /// <summary>
    /// 列出的日常副本: 金币副本, 经验副本 (行号即日常副本页的页号)
    /// </summary>
    private static readonly ActivityTeamType[] m_Dungeons = { ActivityTeamType.TanLanDongKu, ActivityTeamType.JingYanFuBen };

    public void SetChooseType(int type)
    {
        m_ChooseType = type;
        ShowDungeons();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowDungeons();
    }

    /// <summary>
    /// 每个日常副本一行: 角色等级那一档的名字, 今天进入的次数; 行的按钮打开它的页
    /// </summary>
    private void ShowDungeons()
    {
        GetLabel("ChooseType").text = m_ChooseType.ToString();
        // Row i and page i share the index, so the button on the second row opens page 1.
        for (int i = 0; i < m_Dungeons.Length; i++)
        {
            ActivityAllVO cur = null;
            ListView<ActivityAllVO> vos = ActivityShowUIBaseLogic.GetVoData(m_Dungeons[i]);
            // The first matching range wins: at level 55, with ranges 1-49 and 50-99, the second
            // entry is used.
            for (int j = 0; j < vos.Count; j++)
            {
                if (Global.Data.roleData.Level >= vos[j].MinLevel && Global.Data.roleData.Level <= vos[j].MaxLevel)
                {
                    cur = vos[j];
                    break;
                }
            }
            // With no matching range, the row's labels and button are left as they were.
            if (null == cur)
            {
                continue;
            }
            FuBenData data = Global.GetFuBenData(cur.HuoDongMap);
            FuBenVO fuBen = FuBenVO.GetFuBenVOById(cur.HuoDongMap);
            GetLabel("Row" + i + "/Name").text = cur.ActivityName;
            // Missing data or config shows 0 on that side, for example "0/3" before the first
            // entry when EnterNumber is 3.
            GetLabel("Row" + i + "/Times").text = string.Format("{0}/{1}", null != data ? data.EnterNum : 0, null != fuBen ? fuBen.EnterNumber : 0);
            // Copied on each iteration so each row's handler keeps its own page.
            int page = i;
            GetTMButton("Row" + i + "/BtnGo").MouseLeftButtonUp = (GameObject go) => PlayZone.GetInstance().ShowFubenWindow(0, page);
        }
    }
}
