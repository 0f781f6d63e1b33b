/*
 * Builds and drives a full-screen activity window whose three lantern buttons switch between
 * activity lists. Opening loads the UI prefab, and OnUILoadFinish binds widgets, wires the buttons
 * and starts the lantern animation. After local setup it fills the lists with the All view.
 * SetShowType rebuilds three grids from the ActivityAllVO table: it keeps one entry per activity
 * team, filters by open state, and picks an ActivityItemBase subclass per team. The built items
 * are kept in m_baseItems, which the timers, red-dot handlers and lookup methods all read. Close
 * unregisters the tip handlers and closes every item.
 */
using System.Collections.Generic;
using System.Linq;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// Lantern-tab activity window. The widget fields are only valid after OnUILoadFinish has run, and
/// m_baseItems only holds items for the view built most recently.
/// </summary>
public class ActityBaseUILogic : TMUIBase
{
    #region const values

    protected const string n_delong1 = "delong1";
    protected const string n_delong2 = "delong2";
    protected const string n_delong3 = "delong3";
    protected const string n_HongDian1 = "HongDian1";
    protected const string n_HongDian2 = "HongDian2";
    protected const string n_HongDian3 = "HongDian3";
    protected const string n_LeftObj = "LeftObj";
    protected const string n_RightObj = "RightObj";
    protected const string n_TitleSprite = "TitleSprite";
    protected const string n_ActivityItem = "ActivityItem";
    protected const string n_LeftBar = "LeftBar";
    protected const string n_huodong_deng1 = "huodong_deng1";
    protected const string n_huodong_deng2 = "huodong_deng2";
    protected const string n_huodong_deng3 = "huodong_deng3";
    protected const string n_TopScrollView = "TopScrollView";
    protected const string n_BottomScrollView = "BottomScrollView";
    protected const string n_RightScrollView = "RightScrollView";
    protected const string n_LeftTopGrid = "LeftTopGrid";
    protected const string n_LeftBottomGrid = "LeftBottomGrid";
    protected const string n_RightGrid = "RightGrid";
    protected const string n_AllOpenMsgLeft = "AllOpenMsgLeft";
    protected const string n_AllOpenMsgRight = "AllOpenMsgRight";

    #endregion

    #region AssignFromUI

    protected TMButton m_delong1;
    protected TMButton m_delong2;
    protected TMButton m_delong3;

    protected UISprite m_TitleSprite;

    protected GameObject m_ActivityItem;

    protected GameObject m_huodong_deng1;
    protected GameObject m_huodong_deng2;
    protected GameObject m_huodong_deng3;

    protected GameObject m_LeftObj;
    protected GameObject m_RightObj;
    protected GameObject m_LeftBar;

    protected GameObject m_AllOpenMsgLeft;
    protected GameObject m_AllOpenMsgRight;

    protected GameObject m_HongDian1;
    protected GameObject m_HongDian2;
    protected GameObject m_HongDian3;

    protected UIScrollView m_TopScrollView;
    protected UIScrollView m_BottomScrollView;
    protected UIScrollView m_RightScrollView;


    protected UIGrid m_LeftTopGrid;
    protected UIGrid m_LeftBottomGrid;
    protected UIGrid m_RightGrid;

    #endregion

    #region define const values

    /// <summary>
    /// Which activities a view lists. The member order matters because ShowUI casts an
    /// ActivityPart_enum value straight to this enum.
    /// </summary>
    public enum UIActivityShowType
    {
        All,
        Daily,
        Soon,
    }

    /// <summary>
    /// Values match ActivityAllVO.ActivityType, which SetShowType casts to this enum to choose a
    /// grid. Single goes to the left-top grid, PK to the left-bottom grid, and TimeLimit to the
    /// right grid.
    /// </summary>
    public enum UIActivityType
    {
        Single = 1,
        PK = 2,
        TimeLimit = 3,
    }

    /// <summary>
    /// Sprite name given to every state of the selected lantern button.
    /// </summary>
    public static readonly string LIGHT_SPR_NAME = "loght2";
    /// <summary>
    /// Sprite name given to every state of the lanterns that are not selected.
    /// </summary>
    public static readonly string DARK_SPR_NAME = "light1";

    #endregion

    #region field

    /// <summary>
    /// Time gathered toward the next half-second UpdateHalfSec tick. StartCount and StopCount reset
    /// it to zero.
    /// </summary>
    private float m_TimeDelta;
    /// <summary>
    /// Time gathered toward the next five-second Update5Sec tick. Neither StartCount nor StopCount
    /// resets it, so it carries over between views.
    /// </summary>
    private float m_TimeDelta1;
    /// <summary>
    /// When false, Update does not advance either timer, so items get no UpdateTime calls.
    /// </summary>
    private bool m_CountTime;
    private UIActivityShowType m_CurShowType;

    /// <summary>
    /// Items built by the last SetShowType call. They are looked up by TeamType and closed and
    /// cleared in Close.
    /// </summary>
    private List<ActivityItemBase> m_baseItems = new List<ActivityItemBase>();
    /// <summary>
    /// Animation found on the left bar. DelayAnim switches it to the looping clip once the intro
    /// clip has played.
    /// </summary>
    protected Animation m_LeftBarAnim;

    #endregion

    #region Override Methods

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// If the window is already open it is closed first. The reopen then runs the full unload and
    /// reload path, which drops old items and tip handlers before the prefab is loaded again.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ACTIVITYBASEUI_PATH);
        OpenForm();
        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenEvent", 1.0f, 0f, false);
    }

    /// <summary>
    /// Tear-down order: tip handlers are unregistered first, so no red-dot callback can reach items
    /// that are about to close. Next the panel coroutines stop, which cancels a pending DelayAnim.
    /// Then each item is closed and the list emptied, and any open team arena window is closed too.
    /// </summary>
    public override void Close()
    {
        UnLoadHongDian();
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        if (null != m_baseItems)
        {
            m_baseItems.ForEach(item => item.Close());
            m_baseItems.Clear();
        }
        if (FightTeamArenaUILogic.Instance != null && FightTeamArenaUILogic.Instance.isOpen())
        {
            FightTeamArenaUILogic.Instance.Close();
        }
        base.Close();
    }

    /// <summary>
    /// A failed component load closes the window at once. On success this method does nothing else.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

    }

    //< 加载UI回调
    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Each widget is looked up by its name constant from the loaded prefab. The button wiring
        // and animation setup below dereference these without null checks, so the named objects
        // must exist.
        m_delong1 = GetTMButton(n_delong1);
        m_delong2 = GetTMButton(n_delong2);
        m_delong3 = GetTMButton(n_delong3);
        
        m_TitleSprite = GetSprite(n_TitleSprite);

        m_ActivityItem = GetGameObject(n_ActivityItem);

        m_huodong_deng1 = GetGameObject(n_huodong_deng1);
        m_huodong_deng2 = GetGameObject(n_huodong_deng2);
        m_huodong_deng3 = GetGameObject(n_huodong_deng3);

        m_LeftObj = GetGameObject(n_LeftObj);
        m_RightObj = GetGameObject(n_RightObj);
        m_LeftBar = GetGameObject(n_LeftBar);

        m_TopScrollView = GetUIScrollView(n_TopScrollView);
        m_BottomScrollView = GetUIScrollView(n_BottomScrollView);
        m_RightScrollView = GetUIScrollView(n_RightScrollView);

        m_LeftTopGrid = GetGrid(n_LeftTopGrid);
        m_LeftBottomGrid = GetGrid(n_LeftBottomGrid);
        m_RightGrid = GetGrid(n_RightGrid);

        m_AllOpenMsgLeft = GetGameObject(n_AllOpenMsgLeft);
        m_AllOpenMsgRight = GetGameObject(n_AllOpenMsgRight);

        m_HongDian1 = GetGameObject(n_HongDian1);
        m_HongDian2 = GetGameObject(n_HongDian2);
        m_HongDian3 = GetGameObject(n_HongDian3);

        m_delong1.MouseLeftButtonUp = new ButtonUpEventHandler(Ondelong1Click);
        m_delong2.MouseLeftButtonUp = new ButtonUpEventHandler(Ondelong2Click);
        m_delong3.MouseLeftButtonUp = new ButtonUpEventHandler(Ondelong3Click);

        // The intro clip plays first. A coroutine on the panel waits for the clip length plus one
        // second and then starts the looping clip. With a 2 s clip, for example, the loop starts
        // at 3 s. If there is no Animation component or no such clip, no switch is scheduled.
        m_LeftBarAnim = m_LeftBar.GetComponent<Animation>();
        if (m_LeftBarAnim)
        {
            m_LeftBarAnim.Play("HuoDong_DengLong");
            AnimationClip ac = m_LeftBarAnim.GetClip("HuoDong_DengLong");
            if (ac)
                aTmUIPanel.StartCoroutine(DelayAnim(ac.length + 1.0f));
        }

        // Lets the daily-activity tip state drive the first lantern's red dot. UnLoadHongDian
        // removes this handler on Close.
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.RiChangHuoDong, RiChangHuoDongHongDianHandler);

        // Both grids sort children in ascending SortVal order. For SortVal 3 and 7 the comparison
        // returns -4, so the item with 3 comes first. The left-bottom grid gets no custom sort.
        m_LeftTopGrid.onCustomSort = (t1, t2) =>
        {
            int val1 = t1.GetComponent<ActivityItem>().SortVal;
            int val2 = t2.GetComponent<ActivityItem>().SortVal;
            return val1 - val2;
        };

        m_RightGrid.onCustomSort = (t1, t2) =>
        {
            int val1 = t1.GetComponent<ActivityItem>().SortVal;
            int val2 = t2.GetComponent<ActivityItem>().SortVal;
            return val1 - val2;
        };

        // The first build of the lists, with the All view, is deferred to the OnInitLocalFinish
        // callback instead of running while widgets are being bound.
        OnInitLocalFinish = () => 
        {
            InitData();
        };
    }

    /// <summary>
    /// Adjusts positions and sizes on the loaded prefab to suit this window's layout. Every Find
    /// path must exist under BgGroup or the item template, or the lookup returns null and the next
    /// member access throws.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        //< 初始化左侧UIGrid
        if (m_LeftTopGrid != null)
        {
            // In NGUI a vertical grid with maxPerLine 0 puts all children in one column with no
            // wrapping.
            m_LeftTopGrid.arrangement = UIGrid.Arrangement.Vertical;
            m_LeftTopGrid.maxPerLine = 0;
        }

        //< 初始化背景框的位置及宽度
        if (m_LeftObj != null)
        {
            m_LeftObj.transform.Find("BgGroup").Find("bg").localPosition = new Vector3(-86, 302, 0);
            m_LeftObj.transform.Find("BgGroup").Find("bg").GetComponent<UISprite>().width = 585;

            m_LeftObj.transform.Find("BgGroup").Find("bg (1)").localPosition = new Vector3(-86, -336, 0);
            m_LeftObj.transform.Find("BgGroup").Find("bg (1)").GetComponent<UISprite>().width = 560;

            m_LeftObj.transform.Find("BgGroup").Find("bg (2)").localPosition = new Vector3(-86, 307, 0);
            m_LeftObj.transform.Find("BgGroup").Find("bg (2)").GetComponent<UISprite>().width = 540;

            m_LeftObj.transform.Find("BgGroup").Find("TitleObj").localPosition = new Vector3(-86, 0, 0);
        }

        if (m_RightObj != null)
        {
            m_RightObj.transform.Find("BgGroup").Find("bg").localPosition = new Vector3(-82, 302, 0);
            m_RightObj.transform.Find("BgGroup").Find("bg").GetComponent<UISprite>().width = 585;

            m_RightObj.transform.Find("BgGroup").Find("bg (1)").localPosition = new Vector3(-82, -336, 0);
            m_RightObj.transform.Find("BgGroup").Find("bg (1)").GetComponent<UISprite>().width = 560;

            m_RightObj.transform.Find("BgGroup").Find("bg (2)").localPosition = new Vector3(-82, 307, 0);
            m_RightObj.transform.Find("BgGroup").Find("bg (2)").GetComponent<UISprite>().width = 540;

            m_RightObj.transform.Find("BgGroup").Find("TitleObj").localPosition = new Vector3(-82, 0, 0);
            m_RightObj.transform.Find("BgGroup").Find("TitleObj/qianghuaspriteLeft").localPosition = new Vector3(-155, 268, 0);
            m_RightObj.transform.Find("BgGroup").Find("TitleObj/qianghuaspriteRight").localPosition = new Vector3(155, 268, 0);
        }

        //< 初始化滚动条项
        if (m_ActivityItem != null)
        {
            // These edits go to the template object. CreateItem clones the template with
            // NGUITools.AddChild, so every item made afterwards inherits this layout.
            m_ActivityItem.GetComponent<ActivityItem>().JoinBtn.transform.localPosition = new Vector3(280f, -32f, 0f);
            m_ActivityItem.transform.Find("bg").GetComponent<UISprite>().width = 515;
            m_ActivityItem.transform.Find("bg").transform.localPosition = new Vector3(86, 5f, 0f);

            m_ActivityItem.GetComponent<ActivityItem>().IsSucess.transform.localPosition = new Vector3(270f, -32f, 0f);
            m_ActivityItem.transform.Find("ZheZhao").GetComponent<UISprite>().width = 515;
            m_ActivityItem.transform.Find("ZheZhao").transform.localPosition = new Vector3(86, 5f, 0f);

            m_ActivityItem.GetComponent<ActivityItem>().NotOpenObj.transform.localPosition = new Vector3(320f, -34f, 0f);
            m_ActivityItem.transform.Find("ActivityContentBg").GetComponent<UIWidget>().width = 515;
            m_ActivityItem.transform.Find("ActivityContentBg").localPosition = new Vector3(85, 0, 0);
            m_ActivityItem.transform.Find("ActivityContentBg").GetComponent<BoxCollider>().size = new Vector3(515, 130, 0);

            m_ActivityItem.GetComponent<ActivityItem>().HongDian.transform.localPosition = new Vector3(335, 55, 0);
        }

        if (m_RightScrollView != null)
        {
            m_RightScrollView.transform.localPosition = new Vector3(-172, 5, 0);
            // For an NGUI panel, baseClipRegion holds the clip centre x and y followed by the
            // width and height.
            m_RightScrollView.gameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(90, -40, 570, 562);
        }

        if (m_TopScrollView != null)
        {
            m_TopScrollView.gameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(-75, -8, 550, 562);
        }
    }

    #endregion

    #region Update

    /// <summary>
    /// Each timer fires at most once per frame and subtracts its period instead of resetting, so
    /// leftover time carries forward. For example, with 0.3 s frames the half-second total goes
    /// 0.3, then 0.6, which fires and leaves 0.1. One very long frame still fires only once.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            if (m_TimeDelta > 0.5f)
            {
                UpdateHalfSec();
                m_TimeDelta -= 0.5f;
            }
            m_TimeDelta1 += deltaTime;
            if (m_TimeDelta1 > 5f)
            {
                Update5Sec();
                m_TimeDelta1 -= 5f;
            }
        }

    }

    /// <summary>
    /// Turns the timers on for views that need countdowns. By default it also refreshes once at
    /// once, so the items show current times without waiting half a second.
    /// </summary>
    private void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0.0f;
        if (updateImmediately)
        {
            UpdateHalfSec();
            Update5Sec();
        }
    }

    private void StopCount()
    {
        m_CountTime = false;
        m_TimeDelta = 0.0f;
    }

    /// <summary>
    /// Asks every item built for the current view to refresh its time display.
    /// </summary>
    private void UpdateHalfSec()
    {
        m_baseItems.ForEach(item => item.UpdateTime());
    }

    /// <summary>
    /// Re-sorts the right grid every five seconds, but only when m_CurShowType is Daily or All.
    /// </summary>
    private void Update5Sec()
    {
        if (m_CurShowType == UIActivityShowType.Daily || m_CurShowType == UIActivityShowType.All)
        {
            m_RightGrid.repositionNow = true;
        }
    }

    private System.Collections.IEnumerator DelayAnim(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_LeftBarAnim.Play("HuoDong_DengLong_XunHuan");
    }
    #endregion

    #region UI Logic

    /// <summary>
    /// Selects the first lantern: it lights this button, darkens the other two, shows only the
    /// first lantern effect and both list panels, then rebuilds the lists with open activities
    /// only.
    /// </summary>
    private void Ondelong1Click(GameObject go)
    {
        SetBtnSpriteName(m_delong1, LIGHT_SPR_NAME);
        SetBtnSpriteName(m_delong2, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong3, DARK_SPR_NAME);

        m_huodong_deng1.SetActive(true);
        m_huodong_deng2.SetActive(false);
        m_huodong_deng3.SetActive(false);

        m_LeftObj.SetActive(true);
        m_RightObj.SetActive(true);
        SetShowType(UIActivityShowType.Daily);
    }

    /// <summary>
    /// Selects the second lantern in the same way and rebuilds the lists with activities that are
    /// not open.
    /// </summary>
    private void Ondelong2Click(GameObject go)
    {
        SetBtnSpriteName(m_delong1, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong2, LIGHT_SPR_NAME);
        SetBtnSpriteName(m_delong3, DARK_SPR_NAME);

        m_huodong_deng1.SetActive(false);
        m_huodong_deng2.SetActive(true);
        m_huodong_deng3.SetActive(false);

        m_LeftObj.SetActive(true);
        m_RightObj.SetActive(true);
        SetShowType(UIActivityShowType.Soon);
    }

    /// <summary>
    /// Selects the third lantern and hides both list panels without rebuilding them. If the third
    /// lantern effect is already active, it returns right after the button sprites and the other
    /// two effects are updated, so the panel visibility is left unchanged.
    /// </summary>
    public void Ondelong3Click(GameObject go)
    {
        SetBtnSpriteName(m_delong1, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong2, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong3, LIGHT_SPR_NAME);

        m_huodong_deng1.SetActive(false);
        m_huodong_deng2.SetActive(false);

        if (m_huodong_deng3.activeSelf)
        {
            return;
        }
        m_huodong_deng3.SetActive(true);

        m_LeftObj.SetActive(false);
        m_RightObj.SetActive(false);
    }

    /// <summary>
    /// Sets all four button state sprites and the target sprite, so the lantern keeps the same look
    /// when hovered, pressed or disabled.
    /// </summary>
    private void SetBtnSpriteName(TMButton btn, string name)
    {
        btn.normalSprite = name;
        btn.pressedSprite = name;
        btn.hoverSprite = name;
        btn.disabledSprite = name;
        btn.target.spriteName = name;
    }

    #endregion

    #region private methods

    private void InitData()
    {
        SetShowType(UIActivityShowType.All);
    }

    /// <summary>
    /// Asks NGUI to re-lay out all three grids, for example after an item's content or size has
    /// changed.
    /// </summary>
    public void Reposition()
    {
        m_LeftTopGrid.repositionNow = true;
        m_LeftBottomGrid.repositionNow = true;
        m_RightGrid.repositionNow = true;
    }

    /// <summary>
    /// Rebuilds all lists for the chosen view. Only rows with ActivityTab 1 are used. For each
    /// ActivityTeam, the first row the enumerator yields is the one kept; later rows for that team
    /// are skipped whether or not they would pass the filter. All keeps every team's row, Daily
    /// keeps the open ones, and Soon keeps the rest.
    /// </summary>
    public void SetShowType(UIActivityShowType showType)
    {
        DictionaryView<int, ActivityAllVO>.Enumerator _enum = ActivityAllVO.GetEnumrator();
        DictionaryView<int, ActivityAllVO> groups = new DictionaryView<int, ActivityAllVO>();
        DictionaryView<int, ActivityAllVO> groupsShow = new DictionaryView<int, ActivityAllVO>();
        while (_enum.MoveNext())
        {
            if (_enum.Current.Value == null) continue;

            if (_enum.Current.Value.ActivityTab != 1) continue;

            // The team is added to groups before the open check. A team whose first row fails the
            // filter is therefore never shown, even if a later row for that team would pass.
            if (groups.ContainsKey(_enum.Current.Value.ActivityTeam)) continue;
            ActivityAllVO tmpVo = _enum.Current.Value;
            groups.Add(tmpVo.ActivityTeam, tmpVo);
            bool isOpen = ActivityModuleManager.IsActivityOpen(tmpVo);

            if (showType == UIActivityShowType.All)
            {
                groupsShow.Add(tmpVo.ActivityTeam, tmpVo);
            }
            else if (showType == UIActivityShowType.Daily)
            {
                if (isOpen)
                    groupsShow.Add(tmpVo.ActivityTeam, tmpVo);
            }
            else if (showType == UIActivityShowType.Soon)
            {
                if (!isOpen)
                    groupsShow.Add(tmpVo.ActivityTeam, tmpVo);
            }
        }

        // Old grid children and the item list are cleared before new items are created, so lookups
        // such as GetItem only ever see the current view.
        m_LeftTopGrid.Clear();
        m_LeftBottomGrid.Clear();
        m_RightGrid.Clear();

        m_baseItems.Clear();

        DictionaryView<int, ActivityAllVO>.Enumerator enumer = groupsShow.GetEnumerator();
        // The "all open" messages start visible. Each one is hidden as soon as a Single item goes
        // into the left grid or a TimeLimit item goes into the right grid. PK items do not change
        // either message.
        m_AllOpenMsgLeft.SetActive(true);
        m_AllOpenMsgRight.SetActive(true);
        int cnt = 0;

        while (enumer.MoveNext())
        {
            var vo = enumer.Current.Value;
            var uiType = (UIActivityType)vo.ActivityType;
            var uiWinType = (E_UIWindows_Type)vo.MeiJu;
            var teamType = (ActivityTeamType)vo.ActivityTeam;

            //< 不显示魔铠系统入口
            if (teamType == ActivityTeamType.LangHunYaoSai &&
                Global.IsForbidFun(3130, false))
            {
                continue;
            }

            //< 不显示
            if (teamType == ActivityTeamType.ZhuShenShengLian &&
                Global.IsForbidFun(371, false))
            {
                continue;
            }

            cnt += 1;
            ActivityItemBase activityItem = null;

            // A vo whose ActivityType is not 1, 2 or 3 matches no case. It gets no item and no
            // red-dot registration.
            switch (uiType)
            {
                case UIActivityType.Single:
                    activityItem = CreateItem(m_LeftTopGrid, vo);
                    m_AllOpenMsgLeft.SetActive(false);
                    break;

                case UIActivityType.PK:
                    activityItem = CreateItem(m_LeftBottomGrid, vo);
                    break;

                case UIActivityType.TimeLimit:
                    activityItem = CreateItem(m_RightGrid, vo);
                    m_AllOpenMsgRight.SetActive(false);
                    break;
            }

            if (activityItem != null)
            {
                //< 记录名称
                activityItem.itemGo.gameObject.name = "ActivityTab" + vo.ID;
                activityItem.itemGo.JoinBtn.name = "ActivityTabBtn" + vo.ID;

                m_baseItems.Add(activityItem);
                // Registers the red-dot handler that matches this item's window type, if it has
                // one.
                ProcessActivtyHongDian(activityItem, uiWinType);
            }
        }

        // Once all items are added, the grids re-lay out and the scroll views return to their
        // start position so the new list is shown from the top.
        m_LeftTopGrid.repositionNow = true;
        m_LeftBottomGrid.repositionNow = true;
        m_RightGrid.repositionNow = true;

        m_TopScrollView.ResetPosition();
        m_BottomScrollView.ResetPosition();
        m_RightScrollView.ResetPosition();

        // Only Daily and All views run the timers. Switching to Soon stops them, so those items
        // get no periodic UpdateTime calls.
        if (showType == UIActivityShowType.Daily || showType == UIActivityShowType.All)
        {
            StartCount(true);
        }
        else
        {
            StopCount();
        }
    }

    //< 取出小项
    public ActivityItemBase GetItem(ActivityTeamType groupType)
    {
        // Returns the first item of the current view with that team type, or null if the list is
        // empty or no item matches.
        if (m_baseItems != null && m_baseItems.Count > 0)
        {
            ActivityItemBase item = m_baseItems.Find(e => e.TeamType == groupType);
            return item;
        }
        return null;
    }

    //< 刷新项外显
    public void UpdateTheItem(ActivityTeamType groupType, int useTimes, int totalTime, string headStr)
    {
        // Only re-lays out the grids when an item for the team is in the current view. The count
        // and text arguments are not used.
        if (m_baseItems != null && m_baseItems.Count > 0)
        {
            ActivityItemBase item = m_baseItems.Find(e => e.TeamType == groupType);
            if (item != null)
            {
                Reposition();
            }
        }
    }

    /// <summary>
    /// 打开时显示的页 (PlayZone.ShowOnlineHuoDongWindow): 页的序号同 UIActivityShowType
    /// </summary>
    public void ShowUI(ActivityPart_enum startType)
    {
        SetShowType((UIActivityShowType)startType);
    }

    /// <summary>
    /// 打开指定活动的详情: 序号是活动组 (ActivityTeamType); 不在当前页里时什么也不做
    /// </summary>
    public void OpenZHiDingPanel(RiChangPart_enum part)
    {
        // The part value is cast directly to ActivityTeamType, so the two enums must share
        // numbering. The item's own click handler then opens the detail view.
        ActivityItemBase item = GetItem((ActivityTeamType)part);
        if (item != null)
        {
            item.OnItemClick();
        }
    }

    /// <summary>
    /// 战盟信息变了 (战盟详细信息的回复): 刷新各项的外显
    /// </summary>
    public void NotifyBangHuiDetailData(Server.Data.BangHuiDetailData data)
    {
        // Every item refreshes its display. The data argument itself is not read here.
        m_baseItems.ForEach(item => item.RefreshUI());
    }

    public void UpdateTheItem(ActivityTeamType groupType, string param = "")
    {
        if (m_baseItems != null && m_baseItems.Count > 0)
        {
            // Passes param to the matching item's RefreshUI and then re-lays out the grids. It
            // does nothing if that team has no item in the current view.
            ActivityItemBase item = m_baseItems.Find(e => e.TeamType == groupType);
            if (item != null)
            {
                item.RefreshUI(param);
                Reposition();
            }
        }
    }

    /// <summary>
    /// Clones the item template under the target grid and activates the clone. It then wraps the
    /// clone in the ActivityItemBase subclass for the vo's team type and calls SetData(vo) before
    /// returning it. Several team types share one subclass, and any team not listed falls back to
    /// the plain ActivityItemBase.
    /// </summary>
    private ActivityItemBase CreateItem(UIGrid parent, ActivityAllVO vo)
    {
        GameObject go = NGUITools.AddChild(parent.gameObject, m_ActivityItem);
        go.SetActive(true);

        var teamType = (ActivityTeamType)vo.ActivityTeam;

        if (teamType == ActivityTeamType.ShiLianZhiDi)
        {
            ActivityItemSLZD item = new ActivityItemSLZD(go);
            item.SetData(vo);

            return item;
        }
        else if (teamType == ActivityTeamType.YongZheShiLian)
        {
            ActivityItemYZSL item = new ActivityItemYZSL(go);
            item.SetData(vo);

            return item;
        }
        else if (teamType == ActivityTeamType.TanLanDongKu)
        {
            ActivityItemJBFB item = new ActivityItemJBFB(go);
            item.SetData(vo);

            return item;
        }
        else if (teamType == ActivityTeamType.JingYanFuBen)
        {
            ActivityItemJYFB item = new ActivityItemJYFB(go);
            item.SetData(vo);

            return item;
        }
        else if (teamType == ActivityTeamType.WuZiCaiJi)
        {
            ActivityItemWZCJ item = new ActivityItemWZCJ(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.ShiJieBoss)
        {
            ActivityItemSJBoss item = new ActivityItemSJBoss(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.WanMoTa)
        {
            ActivityItemWMT item = new ActivityItemWMT(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.ZhanMengKaoHuo || teamType == ActivityTeamType.ZhanMengDaTi)
        {
            ActivityItemZMKH item = new ActivityItemZMKH(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.WangZheXiaGu)
        {
            ActivityItemBHZG item = new ActivityItemBHZG(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.TieXueLuJing)
        {
            ActivityItemTXLJ item = new ActivityItemTXLJ(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.DragonBattle)
        {
            ActivityItemDragon item = new ActivityItemDragon(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.ChiSeYaoSai)
        {
            ActivityItemCSYS item = new ActivityItemCSYS(go);
            item.SetData(vo);
            return item;
        }

        else if (teamType == ActivityTeamType.LangHunYaoSai ||
                 teamType == ActivityTeamType.KaLiMa ||
                 teamType == ActivityTeamType.LostTower ||
                 teamType == ActivityTeamType.LostCity ||
                 teamType == ActivityTeamType.TeamAltar)
        {
            ActivityItemLHYS item = new ActivityItemLHYS(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.ZhanMengRiChang)
        {
            ActivityItemZMRC item = new ActivityItemZMRC(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.LingHunChuanDao)
        {
            ActivityItemLHCD item = new ActivityItemLHCD(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.RiChangRenWu)
        {
            ActivityItemRCRW item = new ActivityItemRCRW(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.JingJiChang)
        {
            ActivityItemJJC item = new ActivityItemJJC(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.CangBaoTu)
        {
            ActivityItemCBT item = new ActivityItemCBT(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.XueSeChengBao)
        {
            ActivityItemXSCB item = new ActivityItemXSCB(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.EMoGuangChang)
        {
            ActivityItemEMGC item = new ActivityItemEMGC(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.LieMoXingDong)
        {
            ActivityItemLMXD item = new ActivityItemLMXD(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.LuoLanChengZhan)
        {
            ActivityItemLLCZ item = new ActivityItemLLCZ(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.LuoLanShengYan)
        {
            ActivityItemLLSY item = new ActivityItemLLSY(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.ZhanMengZhanChang)
        {
            ActivityItemZMZC item = new ActivityItemZMZC(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.AngelPalace)
        {
            ActivityItemTSSD item = new ActivityItemTSSD(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.ShengTianTa)
        {
            ActivityItemSTT item = new ActivityItemSTT(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.ZhuShenShengLian)
        {
            ActivityItemZSSL item = new ActivityItemZSSL(go);
            item.SetData(vo);
            return item;
        }
        else if (teamType == ActivityTeamType.WeddingPartyHaoHua ||
                 teamType == ActivityTeamType.WeddingPartyNormal)
        {
            ActivityItemWeddingParty item = new ActivityItemWeddingParty(go);
            item.SetData(vo);
            return item;
        }
        else
        {
            ActivityItemBase item = new ActivityItemBase(go);
            item.SetData(vo);

            return item;
        }
    }

    /// <summary>
    /// Links a window type to a tip type and registers HongDianHandler for it. The two if-chains
    /// are independent: the first covers XueSeChengBao and DaimonSquare, and the second covers
    /// LostCity, DragonBattle and IronBlood. A window type outside both chains registers nothing.
    /// </summary>
    private void ProcessActivtyHongDian(ActivityItemBase item, E_UIWindows_Type winType)
    {
        //< 永者之路
        if (winType == E_UIWindows_Type.E_UIWindows_YongZheZhiLu)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.XueSeChengBao, HongDianHandler);
        }
        //< 恶魔广场
        else if (winType == E_UIWindows_Type.E_UIWindows_EMoGuangChang)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.DaimonSquare, HongDianHandler);
        }

        //< 迷失之城
        if (winType == E_UIWindows_Type.E_UIWindow_LostCity)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.LostCity, HongDianHandler);
        }
        else if (winType == E_UIWindows_Type.E_UIWindows_DragonBattle)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.DragonBattle, HongDianHandler);
        }
        else if (winType == E_UIWindows_Type.E_UIWindows_TieXueLuJing)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.IronBlood, HongDianHandler);
        }
    }

    //< 日常活动下的活动面板红点处理
    private void RiChangHuoDongHongDianHandler(int type, ActivityTipItem e)
    {
        // Shows or hides the first lantern's red dot from the daily-activity tip state.
        m_HongDian1.SetActive(e.IsActive);
    }

    /// <summary>
    /// The tip type passed to the callback is mapped to the matching item, whose own red dot is
    /// then shown or hidden. Nothing happens if that team has no item in the current view or the
    /// item has no red-dot object.
    /// </summary>
    private void HongDianHandler(int type, ActivityTipItem e)
    {
        ActivityItemBase item = FindActivityItemByActivityTipTypes((ActivityTipTypes)type);
        if (item != null && item.HongDian)
        {
            item.HongDian.SetActive(e.IsActive);
        }
    }

    /// <summary>
    /// Maps a tip type to the team type of its item, for example IronBlood to TieXueLuJing. A tip
    /// type not listed here stays ActivityTeamType.None, so the search then returns the first item
    /// whose TeamType is None.
    /// </summary>
    private ActivityItemBase FindActivityItemByActivityTipTypes(ActivityTipTypes tipType)
    {
        if (m_baseItems != null && m_baseItems.Count > 0)
        {
            ActivityTeamType teamType = ActivityTeamType.None;
            if (tipType == ActivityTipTypes.ShiJieBoss)
            {
                teamType = ActivityTeamType.ShiJieBoss;
            }
            else if (tipType == ActivityTipTypes.DaimonSquare)
            {
                teamType = ActivityTeamType.EMoGuangChang;
            }
            else if (tipType == ActivityTipTypes.XueSeChengBao)
            {
                teamType = ActivityTeamType.XueSeChengBao;
            }
            else if (tipType == ActivityTipTypes.LostCity)
            {
                teamType = ActivityTeamType.LostCity;
            }
            else if (tipType == ActivityTipTypes.DragonBattle)
            {
                teamType = ActivityTeamType.DragonBattle;
            }
            else if (tipType == ActivityTipTypes.IronBlood)
            {
                teamType = ActivityTeamType.TieXueLuJing;
            }

            ActivityItemBase item = m_baseItems.Find(_item => _item.TeamType == teamType);
            return item;
        }
        return null;
    }

    /// <summary>
    /// Removes every tip handler this window can register, including the daily-activity one from
    /// OnUILoadFinish and the ShiJieBoss entry. It runs on each Close, before the items are torn
    /// down.
    /// </summary>
    void UnLoadHongDian()
    {
        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.DaimonSquare, HongDianHandler, false);
        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.XueSeChengBao, HongDianHandler, false);
        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.ShiJieBoss, HongDianHandler, true);
        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.RiChangHuoDong, RiChangHuoDongHongDianHandler, true);

        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.LostCity, HongDianHandler, false);
        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.DragonBattle, HongDianHandler, true);
        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.IronBlood, HongDianHandler, false);
    }
    #endregion
}
