/*
 * Shows the goods from the latest draw passed to RefreshUI. Rows are named by their index under
 * AwardGrid and reused, and the hidden AwardItem is cloned only when a row is missing. The retry
 * button sends a draw again with the stored index and type, plus NewDragonUILogic's current
 * baoZangType. The close button hides the panel instead of closing the window.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 巨龙宝藏右侧: the last draw's goods, one row each (AwardGrid, rows cloned from the hidden AwardItem);
/// RetryBtn draws the same again (EXECUTEIMPETRATE), CloseBtn puts the panel away. The dragon's window borrows
/// this window's panel and shows it on its right side.
/// </summary>
public class DragonRightLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public DragonRightLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_NewDragonUIRight;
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
        LoadUIByPath(UIConst.UI_DRAGONRIGHT_PATH);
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
        GetTMButton("RetryBtn").MouseLeftButtonUp = OnRetryBtnClick;
        GetGameObject("AwardItem").SetActive(false);
    }

    /// <summary>
    /// 收起结果面板(它在巨龙宝藏里, 下次抽到时再显示)
    /// </summary>
    private void OnCloseBtnClick(GameObject go)
    {
        // Only the panel is hidden; the window itself is not closed.
        aTmUIPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 再抽一次: 同样的次数和货币
    /// </summary>
    private void OnRetryBtnClick(GameObject go)
    {
        // Uses the values kept by the last RefreshUI, so before any result both numbers are 0.
        GameInstance.Game.SpriteExecuteImpetrateCmd(m_CurIndex, m_BaoType, (int)NewDragonUILogic.baoZangType);
    }

    /// <summary>
    /// 最近一次祈福的结果
    /// </summary>
    public int m_BaoType;
    public bool m_IsDouble;
    public int m_CurIndex;
    public int m_SpanType;
    public NewDragonUILogic.QiFuOneTimeType m_ChouType;
    public int m_DragRet;
    public List<GoodsData> m_AwardDatas = new List<GoodsData>();

    public void RefreshUI(int baoType, bool isDouble, int curIndex, int spanType, NewDragonUILogic.QiFuOneTimeType chouType, int dragRet, List<GoodsData> awardDatas)
    {
        m_BaoType = baoType;
        m_IsDouble = isDouble;
        m_CurIndex = curIndex;
        m_SpanType = spanType;
        m_ChouType = chouType;
        m_DragRet = dragRet;
        m_AwardDatas = awardDatas ?? new List<GoodsData>();
        Transform grid = GetGameObject("AwardGrid").transform;
        // Every row is hidden first, so rows left over from a longer earlier result stay hidden; 5
        // rows and then 3 goods leaves rows 3 and 4 inactive.
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < m_AwardDatas.Count; i++)
        {
            // Rows are found by their index name, so row i is reused across calls and a clone is
            // made only the first time that many goods appear.
            Transform old = grid.Find(i.ToString());
            GameObject row = old != null ? old.gameObject : NGUITools.AddChild(grid.gameObject, GetGameObject("AwardItem"));
            row.name = i.ToString();
            row.SetActive(true);
            // Each row gets the text of a one-item list, so the formatter used for whole reward
            // lists shows a single good.
            GetLabel("GoodsLabel", row).text = GoodsManager.GetGoodsListText(new List<GoodsData>() { m_AwardDatas[i] });
        }
        // The grid is repositioned after the rows change so they are laid out again.
        GetGrid("AwardGrid").Reposition();
    }
}
