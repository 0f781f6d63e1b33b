/*
 * Announcement window for the current platform name. After the prefab loads, ShowTabs clones the
 * tab template for each tab of this platform that is marked to show and is inside its time window.
 * It then opens the first such tab. ShowTab sets the title from the tab's announcement row, clears
 * the content table and clones the line template for each text line of that tab. Each line gets
 * its style applied and its bounds recalculated before the table is laid out.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 服务器公告: 本平台(启动参数pingtainame)的公告. 选项卡来自PLGonggaoTab表(要显示且在开放时间内的),
/// 点选项卡显示它的内容: PLGonggao表中这个选项卡的各行文字(粗细, 字号, 颜色, 缩进, 行距, 对齐);
/// 标题是选项卡所属公告(PLGongGaoAdd表)的名字
/// </summary>
public class GongGaoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Title = "Title";
    private const string n_TabGrid = "TabGrid";
    private const string n_TabItem = "TabItem";
    private const string n_TabName = "TabName";
    private const string n_ContentTable = "ContentTable";
    private const string n_LbItem = "LbItem";
    private const string n_Lb = "Lb";

    private TMButton m_CloseBtn;
    private UILabel m_Title;
    private UIGrid m_TabGrid;
    private GameObject m_TabItem;
    private UITable m_ContentTable;
    private GameObject m_LbItem;

    public GongGaoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GongGao;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// 界面的预设
    /// </summary>
    protected virtual string UIPath()
    {
        // Virtual, so a subclass can load another prefab with the same logic.
        return UIConst.UI_GONGGAO_PATH;
    }

    public override void Open()
    {
        // Not full screen, unlike GodHeadLianLingUILogic.
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIPath());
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
        m_Title = GetLabel(n_Title);
        m_TabGrid = GetGrid(n_TabGrid);
        m_TabItem = GetGameObject(n_TabItem);
        m_ContentTable = GetTable(n_ContentTable);
        m_LbItem = GetGameObject(n_LbItem);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // A failed load shows no tabs and no content.
        if (!bSuccess)
        {
            return;
        }
        ShowTabs();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    private void ShowTabs()
    {
        // The templates stay hidden; only their activated clones are shown.
        m_TabItem.SetActive(false);
        m_LbItem.SetActive(false);
        NGUITools.DestroyGridChild(m_TabGrid);
        // 表在第一次用到时读入, 各行按平台名放好
        ConfigVO<PLGonggaoTabVO>.Instance.GetData();
        List<PLGonggaoTabItemVO> tabs = PLGonggaoTabVO.GetGongGaoTabItemVoByPingTai(Context.PingTaiName);
        PLGonggaoTabItemVO first = null;
        // The current local ticks are checked against each tab's StartTime and EndTime: the start
        // is inclusive and the end exclusive.
        long now = DateTime.Now.Ticks;
        for (int i = 0; tabs != null && i < tabs.Count; i++)
        {
            PLGonggaoTabItemVO tab = tabs[i];
            if (!tab.ShowGongGaoTab || now < tab.StartTime || now >= tab.EndTime)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(m_TabGrid.gameObject, m_TabItem);
            item.name = n_TabItem + tab.TabID;
            item.SetActive(true);
            GetLabel(n_TabName, item).text = tab.Name;
            // Each click handler captures that iteration's own tab variable, so it opens its own
            // tab.
            UIEventListener.Get(item).onClick = (GameObject go) => { ShowTab(tab); };
            if (first == null)
            {
                first = tab;
            }
        }
        m_TabGrid.Reposition();
        if (first != null)
        {
            // The first visible tab is shown at once; if none is visible, the title and content
            // are left unchanged.
            ShowTab(first);
        }
    }

    /// <summary>
    /// 显示一个选项卡的内容
    /// </summary>
    private void ShowTab(PLGonggaoTabItemVO tab)
    {
        PLGongGaoAddVO add = ConfigVO<PLGongGaoAddVO>.Instance.GetData(tab.GongGaoAddID);
        // The title is blank when the announcement row is missing.
        m_Title.text = add != null ? add.Name : string.Empty;
        NGUITools.DestroyTabelChild(m_ContentTable);
        ConfigVO<PLGonggaoVO>.Instance.GetData();
        // All lines for the platform are scanned on every call and filtered by TabID.
        List<PLGonggaoItemVO> lines = PLGonggaoVO.GetGongGaoItemVoByPingTai(Context.PingTaiName);
        for (int i = 0; lines != null && i < lines.Count; i++)
        {
            PLGonggaoItemVO line = lines[i];
            if (line.TabID != tab.TabID)
            {
                continue;
            }
            GongGaoContentData data = new GongGaoContentData(line.ID, line.TabID, line.Bold, line.Size, line.Color, line.IncIndent, line.LineInterval, line.Align, line.Text, line.Pic, line.Url);
            // Lines of other content types are skipped.
            if (data.contentType == GongGaoContentType.Character)
            {
                AddTextLine(data);
            }
        }
        m_ContentTable.Reposition();
    }

    /// <summary>
    /// 一行文字: 行的高度随文字
    /// </summary>
    private void AddTextLine(GongGaoContentData data)
    {
        GameObject row = NGUITools.AddChild(m_ContentTable.gameObject, m_LbItem);
        row.name = n_LbItem + data.id;
        row.SetActive(true);
        GongGaoContentLbItem item = NGUITools.AddMissingComponent<GongGaoContentLbItem>(row);
        item.widget = NGUITools.AddMissingComponent<UIWidget>(row);
        item.lb = GetLabel(n_Lb, row);
        // A negative indent is treated as 0; for example, incIndent 2 with "Hi" gives "  Hi".
        string text = new string(' ', Math.Max(0, data.incIndent)) + data.text;
        item.lb.text = data.isBold ? "[b]" + text + "[/b]" : text;
        // A size of 0 or less keeps the prefab's font size.
        if (data.size > 0)
        {
            item.lb.fontSize = data.size;
        }
        item.lb.color = data.color;
        item.lb.spacingY = data.lineInterval;
        item.SetPivot(data.align);
        // Run after the text and style are set, so the row's height follows the text before
        // ShowTab repositions the table.
        item.CalcWidgetBounds();
    }

    /// <summary>
    /// 公告的类型 (登录前 / 游戏中)
    /// </summary>
    public static int type = 0;
}
