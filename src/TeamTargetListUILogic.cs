/*
 * Runs the team-target window: a left table of group rows with expandable sub-entries built from
 * TeamUIManager group data, and a right grid of teams for the selected target. Open loads the
 * layout, InitializeComponent binds the buttons, InitializeComponent_Local reshapes widgets, and
 * InitData runs from the OnInitLocalFinish callback to build the rows and pick a starting target.
 * SetSelectType is the central step: it highlights the matching row, stores curSelectType and
 * curSelectID, and requests the team list. The reply lands in RespondTeamListData, which ignores
 * it unless its target type still matches. The refresh, create and match buttons reuse the stored
 * selection.
 */
using UnityEngine;




using System.Collections.Generic;

using System;






using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

using Server.Data;


public class TeamTargetListUILogic : AldaRix.UIEngine.TMUIBase
{
	protected const string n_BtnClose = "BtnClose";
	protected const string n_BtnRefresh = "BtnRefresh";

	protected const string n_BtnCreate = "BtnCreate";
	protected const string n_BtnAutoMatch = "BtnAutoMatch";
	protected const string n_BtnCancelMatch = "BtnCancelMatch";

	protected const string n_FubenItem = "FubenItem";
	protected const string n_FubenSubItem = "FubenSubItem";
	protected const string n_TeamItem = "TeamItem";

	protected const string n_NoTeamObj = "NoTeamObj";

	protected const string n_TargetTable = "TargetTable";
	protected const string n_TeamGrid = "TeamGrid";

	protected TMButton m_BtnClose;
	protected TMButton m_BtnRefresh;

	protected TMButton m_BtnCreate;
	protected TMButton m_BtnAutoMatch;
	protected TMButton m_BtnCancelMatch;

	protected GameObject m_FubenItem;
	protected GameObject m_FubenSubItem;
	protected GameObject m_TeamItem;
	protected GameObject m_NoTeamObj;

	protected UITable m_TargetTable;
	protected UIGrid m_TeamGrid;

	public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
	{
		return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TeamNewTargetList;
	}

	//! 窗口打开级别
	public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
	{
		return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
	}

	/// <summary>
	/// Group rows in the order the dictionary enumerated them; index 0 is the fallback when no row
	/// matches a requested type.
	/// </summary>
	private List<TeamTargetFubenItem> m_FubenItemList = new List<TeamTargetFubenItem>();
	/// <summary>
	/// Pooled team rows: RespondTeamListData creates rows only when a reply has more teams than the
	/// pool, and hides the rows it does not need.
	/// </summary>
	private List<TeamTargetTeamItem> m_TeamItemList = new List<TeamTargetTeamItem>();

	/// <summary>
	/// The target type last selected and sent with list, create and match requests; it stays -1
	/// until a selection succeeds.
	/// </summary>
	private int curSelectType = -1;
	/// <summary>
	/// Parsed from a selected sub-entry's Data and sent with the next refresh or auto-match, then
	/// reset to -1 so later requests go by type alone.
	/// </summary>
	private int curSelectID = -1;

	public override void Open()
	{
        // An already open window is closed first so the layout loads afresh.
        if (this.isOpen())
        {
            this.Close();
        }

		base.Open();

        this.LoadUIByPath(UIConst.UI_TEAM_CREATE_PATH);
        this.OpenForm();
    }

    public override void Close()
    {
        // Coroutines running on the panel are stopped before the base close, when a panel exists.
        if (null != this.aTmUIPanel)
        {
            this.aTmUIPanel.StopAllCoroutines();
        }
        base.Close();
    }

	/// <summary>
	/// A failed load closes the window; otherwise widgets are looked up by name and the five
	/// buttons are wired to their handlers.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			this.Close();
			return;
		}

		this.m_BtnClose = this.GetTMButton(n_BtnClose);
		this.m_BtnRefresh = this.GetTMButton(n_BtnRefresh);

		this.m_BtnCreate = this.GetTMButton(n_BtnCreate);
		this.m_BtnAutoMatch = this.GetTMButton(n_BtnAutoMatch);
		this.m_BtnCancelMatch = this.GetTMButton(n_BtnCancelMatch);

		this.m_FubenItem = this.GetGameObject(n_FubenItem);
		this.m_FubenSubItem = this.GetGameObject(n_FubenSubItem);
		this.m_TeamItem = this.GetGameObject(n_TeamItem);
		this.m_NoTeamObj = this.GetGameObject(n_NoTeamObj);

		this.m_TargetTable = this.GetTable(n_TargetTable);
		this.m_TeamGrid = this.GetGrid(n_TeamGrid);

		this.m_BtnClose.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtnCloseClick);

		this.m_BtnRefresh.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtnRefreshClick);

		this.m_BtnCreate.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtnCreateClick);
		this.m_BtnAutoMatch.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtnAutoMatchClick);
		this.m_BtnCancelMatch.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtnCancelMatchClick);
	}

	/// <summary>
	/// Resizes and moves prefab widgets in code, including the row templates m_FubenItem,
	/// m_FubenSubItem and m_TeamItem. Changes to the templates reach the list rows only if they
	/// happen before InitData clones them.
	/// </summary>
	protected override void InitializeComponent_Local()
	{
		//左侧菜单底版宽度
		this.m_FubenItem.transform.parent.Find("BgObj").Find("Sprite").GetComponent<UISprite>().width = 660;
		this.m_FubenItem.transform.parent.Find("BgObj").Find("Sprite2").GetComponent<UISprite>().width = 660;
		this.m_FubenItem.transform.parent.Find("BgObj").Find("Sprite3").GetComponent<UISprite>().width = 1080;
		this.m_FubenItem.transform.parent.Find("BgObj").Find("Sprite3").localPosition = new Vector3(0, 298, 0);

		//关闭按钮右移
		this.m_BtnClose.transform.localPosition = new Vector3(556, 256, -300);

		//左侧菜单条目宽度调整
		this.m_FubenItem.transform.Find("bg").GetComponent<UISprite>().width = 285;
		this.m_FubenItem.transform.Find("SelectSpr").GetComponent<UISprite>().width = 285;
		this.m_FubenItem.transform.Find("OpenStateSpr").localPosition = new Vector3(110, -27, 0);
		// The collider matches the 285 by 53 row, so clicks cover the widened background.
		this.m_FubenItem.transform.GetComponent<BoxCollider>().size = new Vector3(285, 53, 1);

		this.m_FubenItem.transform.Find("SearchingFlag").GetComponent<UISprite>().width = 285;
		this.m_FubenSubItem.transform.Find("Background").GetComponent<UISprite>().width = 264;
        this.m_FubenSubItem.transform.Find("SelectSpr").GetComponent<UISprite>().width = 260;

		//列表长度调整
		this.m_TargetTable.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 280, 388);

		this.m_TargetTable.transform.parent.parent.Find("Sprite2").GetComponent<UISprite>().width = 287;
		this.m_TargetTable.transform.parent.parent.localPosition = new Vector3(-387, 0, 0);

		//右侧队伍展示列表
		m_TeamGrid.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 780, 390);
		m_TeamGrid.transform.parent.parent.localPosition = new Vector3(150, 0, 0);

		//更多按钮
		this.m_TeamItem.GetComponent<TeamTargetTeamItem>().applyBtn.pixelSnap = false;
        m_TeamItem.GetComponent<TeamTargetTeamItem>().applyBtn.target.width = 240;
		this.m_TeamItem.GetComponent<TeamTargetTeamItem>().applyBtn.transform.localPosition = new Vector3(222, -2, 0);
	}


	protected override void OnUILoadFinish(bool bSuccess)
	{
        // InitData is deferred to this callback rather than run here.
        this.OnInitLocalFinish = () =>
        {
            this.InitData();
        };
    }

	//界面的回调部分
	private void OnBtnCloseClick(GameObject go)
	{
		this.Close();
    }

    private void OnBtnRefreshClick(GameObject go)
    {
        // A pending sub-entry ID is sent once and cleared, so the next refresh asks by type only.
        if (this.curSelectID > 0)
        {
            TeamUIManager.RequestTeamListData(this.curSelectType, this.curSelectID);
            this.curSelectID = -1;
        }
        else
        {
            TeamUIManager.RequestTeamListData(this.curSelectType);
        }
    }

    private void OnBtnCreateClick(GameObject go)
    {
        TeamUIManager.RequestCreateTeam(-1, -1, this.curSelectType);
    }

    private void OnBtnAutoMatchClick(GameObject go)
    {
        if (this.curSelectID > 0)
        {
            TeamUIManager.RequestAutoMatchTeam(this.curSelectType, TeamUIManager.NewTeamAutoMatchState.Matching, this.curSelectID);
            this.curSelectID = -1;
        }
        else
        {
            TeamUIManager.RequestAutoMatchTeam(this.curSelectType, TeamUIManager.NewTeamAutoMatchState.Matching);
        }
    }

    private void OnBtnCancelMatchClick(GameObject go)
    {
        // Cancel sends TeamUIManager.CurTeamTarget, not curSelectType, so it targets the type
        // being matched even when the list selection has moved.
        TeamUIManager.RequestAutoMatchTeam(TeamUIManager.CurTeamTarget, TeamUIManager.NewTeamAutoMatchState.NotMatch);
    }

    #region 1.中间 副本列表

    /// <summary>
    /// Builds one group row per dictionary entry. Under each row it adds a sub-entry for each open
    /// sub record whose Data parses to the player's map code, or for every record when the scene
    /// class is All. It then selects CurTeamTarget when positive, else the scene's special target
    /// type, else type 1, and syncs the match buttons.
    /// </summary>
    protected void InitData()
	{
		this.m_FubenItemList.Clear();
        this.m_TeamItemList.Clear();

		//1.根据格式化表格，打开对应的数据
		Dictionary<int, TeamUIManager.TeamTargetItemGroupData> groupDic = TeamUIManager.GetShowTeamGroupData();

        Dictionary<int, TeamUIManager.TeamTargetItemGroupData>.Enumerator e = groupDic.GetEnumerator();

        var curSceneType = Global.GetMapSceneUIClass(-1);
        while(e.MoveNext())
        {
            KeyValuePair<int, TeamUIManager.TeamTargetItemGroupData> pair = e.Current;

            //2.创建列表
            GameObject go = NGUITools.AddChild(this.m_TargetTable.gameObject, this.m_FubenItem);
            go.SetActive(true);

            TeamTargetFubenItem item = go.GetComponent<TeamTargetFubenItem>();
            item.SetData(pair.Value);
            
            // A click on a group row goes to OnFubenItemClick.
            UIEventListener.Get(go).onClick = OnFubenItemClick;

            for (int i = 0; i < pair.Value.OpenSubVODatas.Count; ++i)
            {
                // For example, Data "12" shows only while the player's MapCode is 12, unless the
                // scene class is All.
                if (int.Parse(pair.Value.OpenSubVODatas[i].Data) == Global.Data.roleData.MapCode
                    || curSceneType == SceneUIClasses.All)
                {
                    GameObject childGo = NGUITools.AddChild(item.grid.gameObject, this.m_FubenSubItem);
                    childGo.SetActive(true);

                    TeamTargetFubenSubItem child = childGo.GetComponent<TeamTargetFubenSubItem>();
                    // The back-reference lets SetSelectSubFubenItem clear highlights among this
                    // row's siblings.
                    child.fubenItem = item;
                    child.SetData(pair.Value.OpenSubVODatas[i]);

                    UIEventListener.Get(childGo).onClick = this.OnFubenSubItemClick;

                    item.AddChild(childGo);
                }
            }

            this.m_FubenItemList.Add(item);
        }

        //2.根据地图找到对应队伍信息
        AldaRix.GameFramework.Logic.SceneUIClasses curType = Global.GetMapSceneUIClass(-1);
        // TeamTargetType.None means the scene has no special target, so type 1 is the default.
        var specialT = TeamUIManager.GetSpecialTargetType(curType);
        if (specialT == TeamUIManager.TeamTargetType.None)
        {
            this.SetSelectType(TeamUIManager.CurTeamTarget > 0 ? TeamUIManager.CurTeamTarget : 1);
        }
        else
        {
            this.SetSelectType(TeamUIManager.CurTeamTarget > 0 ? TeamUIManager.CurTeamTarget : (int)specialT);
        }
        // The match buttons and the searching flag follow the manager's current match state.
        this.SetMatchState(TeamUIManager.MatchState);
    }
    #endregion

    #region 按钮逻辑 选中的情况
    /// <summary>
    /// Clears every row's highlight, marks the given row and opens or closes its sub-entries;
    /// IsOpen ignores a value it already has.
    /// </summary>
    private void SetSelectFubenItem(TeamTargetFubenItem item, bool isOpen)
    {
        //1.移除所有的选择框
        this.m_FubenItemList.ForEach((e) =>
        {
            e.selectGo.SetActive(false);
        });

        //2.选中选中的
        item.SetSelect(true);

        item.IsOpen = isOpen;
    }

    private void OnFubenItemClick(GameObject go)
    {
        TeamTargetFubenItem item = go.GetComponent<TeamTargetFubenItem>();
        // A row with sub records selects by the first record's type, and a row without them by its
        // own type. isAuto is true, so a click on a row that is already open collapses it.
        if (null != item && null != item.GetData() && null != item.GetData().OpenSubVODatas && item.GetData().OpenSubVODatas.Count > 0)
        {
            this.SetSelectType(item.GetData().OpenSubVODatas[0].type, true);
        }
        else if (null != item && null != item.GetData())
        {
            this.SetSelectType(item.GetData().type, true);
        }
    }
    #endregion

    #region 按钮逻辑 选中的情况 子弹出

    /// <summary>
    /// 选中当前
    /// </summary>
    /// <param name="item"></param>
    private void SetSelectSubFubenItem(TeamTargetFubenSubItem item)
    {
        // Only siblings under the same group are cleared here; SetSelectType clears the other
        // groups when isAuto is true.
        item.fubenItem.Childs.ForEach((e) =>
        {
            e.SetSelect(false);
        });
        item.SetSelect(true);
    }

    private void OnFubenSubItemClick(GameObject go)
    {
        TeamTargetFubenSubItem item = go.GetComponent<TeamTargetFubenSubItem>();
        // Sub-entry clicks pass isAuto as false, so the owning row is set open.
        this.SetSelectType(item.GetData().type);
    }


#endregion

    #region 7.刷新具体的类型

    /// <summary>
    /// 在队伍列表中单方面选择
    /// </summary>
    public void SetSelectType(int type, bool isAuto = false)
    {
        if (type <= 0) return;
        if (null != this.m_FubenItemList)
        {
            // wasOpen records each row's state before any row is closed, so the toggle below can
            // tell a click on an open row from a new one.
            bool[] wasOpen = new bool[this.m_FubenItemList.Count];
            if (isAuto)
            {
                //判断是否需要关闭这次的
                for (int g = 0; g < this.m_FubenItemList.Count; ++g)
                {
                    if (this.m_FubenItemList[g].GetData() == null) continue;
                    wasOpen[g] = this.m_FubenItemList[g].IsOpen;

                    if (null == this.m_FubenItemList[g].Childs) continue;
                    // With isAuto, a row collapses when any of its sub-entries has a different
                    // type; a row whose children all share the type keeps its state.
                    for (int g2 = 0; g2 < this.m_FubenItemList[g].Childs.Count; ++g2)
                    {
                        var child = this.m_FubenItemList[g].Childs[g2];
                        if (null != child && null != child.GetData() && child.GetData().type != type)
                        {
                            this.m_FubenItemList[g].IsOpen = false;
                        }
                    }
                    this.m_FubenItemList[g].Childs.ForEach((e) =>
                    {
                        e.SetSelect(false);
                    });
                }
            }
            //处理点击的逻辑
            bool isSelect = false;
            //处理开始的按钮情况
            for (int i = 0; i < this.m_FubenItemList.Count; ++i)
            {
                if (this.m_FubenItemList[i].GetData() == null) continue;

                bool isSetItem = false;
                // Sub-entries are checked before the row's own type; the first match in list order
                // wins and ends the search.
                for (int j = 0; j < this.m_FubenItemList[i].Childs.Count; ++j)
                {
                    TeamTargetListVO subItemData = this.m_FubenItemList[i].Childs[j].GetData();
                    if (null != subItemData && subItemData.type == type)
                    {
                        isSetItem = true;
                        isSelect = true;
                        // Numeric Data becomes curSelectID; non-numeric Data leaves 0, which the
                        // refresh and match handlers treat as no ID.
                        int.TryParse(subItemData.Data, out this.curSelectID);
                        //如果添加的时候，他不是打开的状态，那么就设置打开
                        this.SetSelectFubenItem(this.m_FubenItemList[i], !isAuto || !wasOpen[i]);

                        //选中子类
                        this.SetSelectSubFubenItem(this.m_FubenItemList[i].Childs[j]);

                        break;
                    }
                }
                if (isSetItem)
                {
                    break;
                }

                //选中父类
                if (this.m_FubenItemList[i].GetData().type == type)
                {
                    isSelect = true;
                    //如果添加的时候，他不是打开的状态，那么就设置打开
                    this.SetSelectFubenItem(this.m_FubenItemList[i], !isAuto || !wasOpen[i]);
                    break;
                }
            }
            // When nothing has the type, the first row's type is selected instead; for example,
            // type 7 with row 0 of type 3 selects 3.
            if (!isSelect)
            {
                if (this.m_FubenItemList.Count > 0 && this.m_FubenItemList[0].GetData() != null)
                {
                    this.SetSelectType(this.m_FubenItemList[0].GetData().type);
                    this.curSelectType = this.m_FubenItemList[0].GetData().type;
                }
            }
            else
            {
                this.curSelectType = type;
                // The reply comes back through RespondTeamListData, which drops it if
                // curSelectType has changed by then.
                TeamUIManager.RequestTeamListData(type);
            }
        }

    }

    /// <summary>
    /// Swaps the auto-match and cancel buttons and moves the searching flag; states other than
    /// NotMatch and Matching change nothing.
    /// </summary>
    public void SetMatchState(TeamUIManager.NewTeamAutoMatchState matchState)
    {
        switch (matchState)
        {
            case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                {
                    this.m_BtnAutoMatch.gameObject.SetActive(true);
                    this.m_BtnCancelMatch.gameObject.SetActive(false);

                    //按钮设置
                    this.SetCurSearchingType(-1);
                }
                break;
            case TeamUIManager.NewTeamAutoMatchState.Matching:
                {
                    this.m_BtnAutoMatch.gameObject.SetActive(false);
                    this.m_BtnCancelMatch.gameObject.SetActive(true);

                    //按钮设置
                    this.SetCurSearchingType(TeamUIManager.CurTeamTarget);
                }
                break;
        }
    }

    /// <summary>
    /// Clears every searching flag, then marks the first row whose sub-entry or own type equals
    /// type; a negative type leaves all flags off.
    /// </summary>
    private void SetCurSearchingType(int type)
    {
        this.m_FubenItemList.ForEach((e) =>
        {
            e.searchingFlagGo.SetActive(false);
        });

        if (type < 0)
        {
            return;
        }
        for (int i = 0; i < this.m_FubenItemList.Count; ++i)
        {
            if (this.m_FubenItemList[i].GetData() == null) continue;

            bool isSetItem = false;
            //选中子类
            for (int j = 0; j < this.m_FubenItemList[i].Childs.Count; ++j)
            {
                TeamTargetListVO subItemData = this.m_FubenItemList[i].Childs[j].GetData();
                if (null != subItemData && subItemData.type == type)
                {
                    isSetItem = true;
                    this.m_FubenItemList[i].searchingFlagGo.SetActive(true);
                    break;
                }
            }
            if (isSetItem)
            {
                break;
            }

            //选中父类
            if (this.m_FubenItemList[i].GetData().type == type)
            {
                this.m_FubenItemList[i].searchingFlagGo.SetActive(true);
                break;
            }
        }
    }
    #endregion

    #region 8.队伍列表信息
    /// <summary>
    /// All pooled rows are hidden and the empty marker is shown first, so a null reply, a stale
    /// target type or an empty team list leaves only that marker. Otherwise rows fill in order; 5
    /// pooled rows and 3 teams leave rows 3 and 4 hidden.
    /// </summary>
    public void RespondTeamListData(CopySearchTeamData result)
    {
        this.m_TeamItemList.ForEach((item) =>
        {
            item.gameObject.SetActive(false);
        });

        this.m_NoTeamObj.SetActive(true);
        if (null == result)
        {
            return;
        }

        if (result.TargetType != this.curSelectType)
        {
            return;
        }

        List<CopyTeamData> teamDataList = result.TeamDataList;
        if (null == teamDataList || teamDataList.Count <= 0)
        {
            return;
        }

        this.m_NoTeamObj.SetActive(false);
        //如果是大于当前收到的列表
        for (int i = teamDataList.Count - this.m_TeamItemList.Count; i > 0; --i)
        {
            GameObject go = NGUITools.AddChild(this.m_TeamGrid.gameObject, this.m_TeamItem);
            TeamTargetTeamItem item = go.GetComponent<TeamTargetTeamItem>();
            this.m_TeamItemList.Add(item);
        }
        for (int i = 0; i < teamDataList.Count; ++i)
        {
            this.m_TeamItemList[i].gameObject.SetActive(true);
            this.m_TeamItemList[i].SetData(teamDataList[i]);
        }

        // The grid is laid out again on its next update to pack the visible rows.
        this.m_TeamGrid.repositionNow = true;
    }
    #endregion
}
