/*
 * Shows the cross-server battle report window: header totals and one row per past match. Open
 * closes any open instance and loads the layout. When loading finishes, the controls are looked up
 * by name, both close controls are wired to Close, and a freshly built TestData is passed to
 * UpdateData. UpdateData fills the header labels, taking reputation from the role's common
 * parameters instead of the data, and RefreshList syncs the grid rows with the list by reusing,
 * hiding or cloning children. TestData's constructor fills fixed header values and ten
 * TestDataItem rows derived from their index.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

public class KuaFuZhanReportLogic : TMUIBase
{
    #region UI相关
    /// <summary>
    /// Names of child controls inside one report row, looked up again for each row passed to the
    /// GetSprite and GetLabel overloads.
    /// </summary>
    protected const string n_ReportContentItemGetSprite = "ReportContentItemGetSprite";
    protected const string n_ReportContentItemBG = "ReportContentItemBG";
    protected const string n_ReportContentItemCutName = "ReportContentItemCutName";
    protected const string n_ReportContentItemCutValue = "ReportContentItemCutValue";
    protected const string n_ReportContentItemCut = "ReportContentItemCut";
    protected const string n_ReportContentItemGet = "ReportContentItemGet";
    protected const string n_ReportContentItemGetValue = "ReportContentItemGetValue";
    protected const string n_ReportContentItemResult = "ReportContentItemResult";
    protected const string n_ReportContentItemName = "ReportContentItemName";
    protected const string n_ReportContentItemShow = "ReportContentItemShow";

    /// <summary>
    /// The close button and the dark background both close the window.
    /// </summary>
    protected const string n_ReportTopClose = "ReportTopClose";
    protected const string n_ReportTopBGBlack = "ReportTopBGBlack";
    
    protected const string n_ReportTopShengWang = "ReportTopShengWang";
    protected const string n_ReportTopScore = "ReportTopScore";
    protected const string n_ReportTopWinLong = "ReportTopWinLong";
    protected const string n_ReportTopWin = "ReportTopWin";
    protected const string n_ReportTopRank = "ReportTopRank";
    protected const string n_ReportTopTitle = "ReportTopTitle";    

    /// <summary>
    /// The row template; RefreshList clones it when the grid has fewer children than the data has
    /// items.
    /// </summary>
    protected const string n_ReportContentItem = "ReportContentItem";

    /// <summary>
    /// The grid holding the report rows; its existing children are reused across refreshes.
    /// </summary>
    protected const string n_ReportTopGrid = "ReportTopGrid";
    

	#endregion

	#region 变量声明
	protected TMButton m_ReportTopClose;
    protected TMButton m_ReportTopBGBlack;
    
    protected UILabel m_ReportTopShengWang;
    protected UILabel m_ReportTopScore;
    protected UILabel m_ReportTopWinLong;
    protected UILabel m_ReportTopWin;
    protected UILabel m_ReportTopRank;
    protected UILabel m_ReportTopTitle;

    protected GameObject m_ReportContentItem;

    protected UIGrid m_ReportTopGrid;
	#endregion

    private void OnReportTopCloseClick(GameObject go)
    {
        Close();
    }

    private void OnReportTopBGBlackClick(GameObject go)
    {
        Close();
    }


    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_KuaFuReport;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Close()
    {
		// Close only delegates to the base class.
		base.Close();
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public override void Open()
    {
        if (this.isOpen())
        {
            this.Close();
        }

        // The window is marked as not full screen before base.Open runs.
        this.m_bIsFullScreenUI = false;
        base.Open();
        LoadUIByPath(UIConst.UI_KuaFuZhanReport_Path);
        this.OpenForm();
    }

    /// <summary>
    /// The bSuccess flag is not checked here, so every lookup and the data fill run on each load
    /// callback.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_ReportTopClose = GetTMButton(n_ReportTopClose);
        m_ReportTopBGBlack = GetTMButton(n_ReportTopBGBlack);
        
        m_ReportTopShengWang = GetLabel(n_ReportTopShengWang);
        m_ReportTopScore = GetLabel(n_ReportTopScore);
        m_ReportTopWinLong = GetLabel(n_ReportTopWinLong);
        m_ReportTopWin = GetLabel(n_ReportTopWin);
        m_ReportTopRank = GetLabel(n_ReportTopRank);
        m_ReportTopTitle = GetLabel(n_ReportTopTitle);
        
        m_ReportContentItem = GetGameObject(n_ReportContentItem);
        m_ReportTopGrid = GetGrid(n_ReportTopGrid);

        m_ReportTopClose.MouseLeftButtonUp = OnReportTopCloseClick;
        m_ReportTopBGBlack.MouseLeftButtonUp = OnReportTopBGBlackClick;

        TestData data = new TestData();
        UpdateData(data);
    }

    public void UpdateData(TestData data)
    {
        // Reputation comes from the role's common int parameters, not from the passed data.
        m_ReportTopShengWang.text = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWang).ToString();
        m_ReportTopScore.text = data.score.ToString();
        m_ReportTopWinLong.text = data.winlong.ToString();
        m_ReportTopWin.text = data.win.ToString();
        m_ReportTopRank.text = data.rank.ToString();
        // The list refresh runs last, after the header labels are set.
        RefreshList(data.dataList);

    }
    private void RefreshList(List<TestDataItem> dataList)
    {
        // 判断列表上的节点是如何需求和当前的，数量是否一致
        int ind = 0;
        // The child count is read once, so rows cloned later in this call are not counted as
        // reusable.
        int count = m_ReportTopGrid.transform.childCount;
        int dataCount = dataList.Count;
        // Surplus rows are hidden, not destroyed, so a later, longer list can reuse them. With 12
        // children and 10 items, indexes 10 and 11 are hidden.
        if (count > dataCount)
        {
            ind = dataCount;
            for (; ind < count; ind++)
            {
                m_ReportTopGrid.transform.GetChild(ind).gameObject.SetActive(false);
            }
        }

        ind = 0;
        for (; ind < dataCount; ind++)
        {
            GameObject obj = null;
            // Existing children are reactivated and reused in order, and new ones are cloned past
            // the end. With 3 children and 10 items, 3 are reused and 7 are cloned.
            if (ind < count)
            {
                obj = m_ReportTopGrid.transform.GetChild(ind).gameObject;
                obj.SetActive(true);
            }
            else
            {
                obj = NGUITools.AddChild(m_ReportTopGrid.gameObject, m_ReportContentItem);
            }

            TestDataItem data = dataList[ind];
            // A null entry in the list leaves its row active but with its old text.
            if (obj != null && data != null)
            {
                UISprite m_ReportContentItemGetSprite = GetSprite(n_ReportContentItemGetSprite,obj);
                UISprite m_ReportContentItemBG = GetSprite(n_ReportContentItemBG,obj);
                UILabel m_ReportContentItemCutName = GetLabel(n_ReportContentItemCutName,obj);
                UILabel m_ReportContentItemCutValue = GetLabel(n_ReportContentItemCutValue,obj);
                UILabel m_ReportContentItemCut = GetLabel(n_ReportContentItemCut,obj);
                UILabel m_ReportContentItemGet = GetLabel(n_ReportContentItemGet,obj);
                UILabel m_ReportContentItemGetValue = GetLabel(n_ReportContentItemGetValue,obj);
                // This label is looked up under n_ReportContentItemName and receives the win or
                // loss text.
                UILabel m_ReportContentItemGetName = GetLabel(n_ReportContentItemName,obj);
                UILabel m_ReportContentItemResult = GetLabel(n_ReportContentItemResult,obj);
                UILabel m_ReportContentItemShow = GetLabel(n_ReportContentItemShow,obj);
                m_ReportContentItemCutValue.text = data.scoreChange.ToString();
                // Both captions pick one of two localized strings depending on isWin.
                m_ReportContentItemGetName.text = !data.isWin ? TMLocalization.Get("STR_SHIBAI659") : TMLocalization.Get("STR_SHENGLI6294");
                m_ReportContentItemCut.text = !data.isWin? TMLocalization.Get("STR_KOUCHU660") : TMLocalization.Get("STR_HUODE662");
                // The result label shows the item's name field.
                m_ReportContentItemResult.text = data.name;
                m_ReportContentItemShow.text = data.shengwangChange.ToString();
            }

        }
    }



}

/// <summary>
/// Header values and ten report rows, all set in the constructor.
/// </summary>
public class TestData
{
    //排名,积分,胜利,连胜
    public int rank;
    public int score;
    public int win;
    public int winlong;

    public List<TestDataItem> dataList;

    public TestData()
    {
        rank = 89;
        score = 100012;
        win = 110;
        winlong = 50;
        dataList = new List<TestDataItem>();
        // Items alternate on index parity: odd indexes are wins, so "DA1" wins and "DA0" loses.
        for(int i = 0; i < 10; i++)
        {
            TestDataItem item = new TestDataItem("DA" + i, i % 2 == 1,i);
            dataList.Add(item);
        }
    }
}

public class TestDataItem
{
    public string name = string.Empty;
    public bool isWin = true;
    public int scoreChange;
    public int shengwangChange;

    public TestDataItem(string nm, bool win, int i)
    {
        name = nm;
        isWin = win;
        // Both changes grow with the index. For i = 2, scoreChange is 2*521+18 = 1060 and
        // shengwangChange is 2+1352+90 = 1444.
        scoreChange = i * 521 + 18;
        shengwangChange = i + 1352 + 90;
    }
}
