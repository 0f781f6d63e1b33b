/*
 * Full-screen window listing cross-server activities. ShowData keeps the first tab-3 activity
 * record per ActivityTeam, drops teams whose function is forbidden, and builds a typed item per
 * team by cloning the ActivityItem template. A half-second timer calls UpdateTime on every item,
 * and the ShenYuanZhengBa item's red dot follows an activity-tip handler that Close unregisters.
 * Open loads the prefab; ShowData is deferred to the OnInitLocalFinish callback that
 * OnUILoadFinish sets, and Close closes and forgets every item.
 */
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMAudio;

public class KuaFuActivityUILogic : TMUIBase
{
    #region 变量

    protected const string n_RightGrid = "RightGrid";

    private const string ActivityItem = "ActivityItem";

    /// <summary>
    /// 右侧UIGrid
    /// </summary>
    protected UIGrid m_RightGrid;

    private GameObject m_ActivityItem;

    private Dictionary<int, ActivityAllVO> allDatas;

    //时间计数器
    private float m_TimeDelta;
    private bool m_CountTime;
    /// <summary>
    /// Filled by ShowData, ticked by UpdateHalfSec, searched by team type, and closed and emptied
    /// in Close.
    /// </summary>
    private List<ActivityItemBase> m_baseItems = new List<ActivityItemBase>();
    #endregion

    #region 基础重写
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_KuaFuActivity;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        // An already open window is closed first, so its items and tip handler are released before
        // new ones are built.
        if (isOpen())
        {
            Close();
        }
        m_bIsFullScreenUI = true;//全屏覆盖
        base.Open();
        // Loads the prefab by path; controls are fetched in InitializeComponent and laid out in
        // InitializeComponent_Local.
        LoadUIByPath(UIConst.UI_KUAFUACTIVITY_PATH); //各个对象初始化在OnUILoadFinish里进行
        LoadStaticInfo();
        OpenForm();
        TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenTreasure");     
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Only sets up the deferred callback and does not call the base handler.
        RefreshStaticUI();
    }

    public override void Close()
    {
        // Each item is closed before the list is cleared, so the next ShowData starts from an
        // empty list.
        if (m_baseItems != null)
        {
            for (int i = 0; i < m_baseItems.Count; i++)
            {
                m_baseItems[i].Close();
            }
            m_baseItems.Clear();
        }

        // Removes the tip handler that ShowData may have registered.
        UnLoadHongDian();
        Reset();

        base.Close();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            // Every time more than half a second builds up, all items update and 0.5 is
            // subtracted. For example, 0.3 plus a 0.4 frame gives 0.7, one update, with 0.2
            // carried.
            if (m_TimeDelta > 0.5f)
            {
                UpdateHalfSec();
                m_TimeDelta -= 0.5f;
            }
        }
    }

    /// <summary>
    /// Each item decides for itself whether to write its countdown.
    /// </summary>
    private void UpdateHalfSec()
    {
        //更新所有
        m_baseItems.ForEach(item=>{ item.UpdateTime(); });       
    }

    #endregion

#region 功能函数
    /// <summary>
    /// 加载静态信息
    /// </summary>
    private void LoadStaticInfo()
    {
        //请求水晶环境数据
        if (Global.Data == null || Global.Data.curCaiJiNum < 0)
        {
            // A negative crystal count, or no global data, is treated as not loaded, so the count
            // is queried.
            GameInstance.Game.SpriteQueryCaijiLastNum(0);
        }
    }

    private void GetComponent()
    {
        m_RightGrid = GetGrid(n_RightGrid);
        m_ActivityItem = GetGameObject(KuaFuActivityUILogic.ActivityItem);
    }

    protected override void InitializeComponent_Local()
    {
        if (m_RightGrid != null)
        {
            // Two columns 530 units wide, with the grid's parent shifted right.
            m_RightGrid.maxPerLine = 2;
            m_RightGrid.cellWidth = 530f;
            m_RightGrid.transform.parent.localPosition = new Vector3(228f, 0f, 0f);
        }

        if (m_ActivityItem != null)
        {
            // Reshapes the template that CreateItem clones: background, mask and content area
            // become 515 wide, and the buttons and markers move.
            m_ActivityItem.GetComponent<ActivityItem>().JoinBtn.transform.localPosition = new Vector3(280, -32, 0);
            m_ActivityItem.transform.Find("bg").GetComponent<UISprite>().width = 515;
            m_ActivityItem.transform.Find("bg").transform.localPosition = new Vector3(86, 5, 0);
            m_ActivityItem.GetComponent<ActivityItem>().IsSucess.transform.localPosition = new Vector3(270, -32, 0);
            m_ActivityItem.transform.Find("ZheZhao").GetComponent<UISprite>().width = 515;
            m_ActivityItem.transform.Find("ZheZhao").transform.localPosition = new Vector3(86, 5, 0);
            m_ActivityItem.GetComponent<ActivityItem>().NotOpenObj.transform.localPosition = new Vector3(320f, -34f, 0);
            m_ActivityItem.transform.Find("ActivityContentBg").GetComponent<UIWidget>().width = 515;
            m_ActivityItem.transform.Find("ActivityContentBg").localPosition = new Vector3(85, 0f, 0f);
            m_ActivityItem.transform.Find("ActivityContentBg").GetComponent<BoxCollider>().size = new Vector3(515, 130, 0);
            m_ActivityItem.GetComponent<ActivityItem>().HongDian.transform.localPosition = new Vector3(335, 55, 0f); ;
        }
    }

    private void Reset()
    {
    }

    private void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0;
        if (updateImmediately)
        {
            UpdateHalfSec();
        }
    }

    private void RefreshStaticUI()
    {
        // ShowData waits for the OnInitLocalFinish callback; after it, a known crystal count is
        // passed as text to the ShuiJingHuanJing item.
        OnInitLocalFinish = new Action(() =>
            {
                ShowData();
                if (Global.Data != null && Global.Data.curCaiJiNum >= 0)
                {
                    UpdateTheItem(ActivityTeamType.ShuiJingHuanJing, Global.Data.curCaiJiNum.ToString());
                }
            });
    }

    /// <summary>
    /// 根据ActivityTeam去掉重复项
    /// </summary>
    private void ShowData()
    {
        //1、获取活动表中的相关的数据
        var vos = ActivityAllVO.GetEnumrator();
        DictionaryView<int, ActivityAllVO> justShow = new DictionaryView<int, ActivityAllVO>();//存储需要显示的活动项数据
        while (vos.MoveNext())
        {
            #region 基本检查与筛选
            ActivityAllVO data = vos.Current.Value;
            if (data == null)
            {
                continue;
            }

            // Only records in tab 3 belong to this window.
            if (data.ActivityTab != 3)
            {
                continue;
            }

            // The first record seen for a team is kept; later records of the same team are
            // skipped.
            if (justShow.ContainsKey(data.ActivityTeam))
            {
                continue;
            }
            // Teams whose function is forbidden are not listed.
            if (data.ActivityTeam == (int)ActivityTeamType.ShiJiePaiMingBang && Global.IsForbidFun((int)FunctionForbitSystemType.AllTeamRank,false))
            {
                continue;
            }
            if (data.ActivityTeam == (int)ActivityTeamType.ShenYuanSaoDang && Global.IsForbidFun((int)FunctionForbitSystemType.SYSD,false))
            {
                continue;
            }
            if (data.ActivityTeam == (int)ActivityTeamType.HunDunMoWang && Global.IsForbidFun((int)FunctionForbitSystemType.HunDunMoWang, false))
            {
                continue;
            }
            if (data.ActivityTeam == (int)ActivityTeamType.CityWar && Global.IsForbidFun((int)FunctionForbitSystemType.CityWarActivity, false))
            {
                continue;
            }
            if (data.ActivityTeam == (int)ActivityTeamType.WorldBoss && Global.IsForbidFun((int)FunctionForbitSystemType.WorldBoss, false))
            {
                continue;
            }
            justShow.Add(data.ActivityTeam, data);
            #endregion
        }

        // The grid is emptied before new items are added.
        m_RightGrid.Clear();

        //2、添加显示
        var dic = justShow.GetEnumerator();
        while (dic.MoveNext())
        {
            ActivityAllVO data = dic.Current.Value;
            // The MeiJu value, read as a window type, is used only to decide red-dot handling.
            E_UIWindows_Type winType = (E_UIWindows_Type)(data.MeiJu);
            // Team types without a case in CreateItem give no item and are not tracked.
            ActivityItemBase item = CreateItem(m_RightGrid,data);
            if (item != null)
            {
                // Object names carry the record ID so each row and its button can be found by
                // name.
                item.itemGo.name = "ActivityTab" + data.ID;
                item.itemGo.JoinBtn.name = "ActivityTabBtn" + data.ID;
                m_baseItems.Add(item);
                ProcessActivtyHongDian( item, winType);
            }
           
        }

        // Lays out the new rows and starts the timer with one immediate update.
        m_RightGrid.Reposition();
        StartCount();
    }
    private void ProcessActivtyHongDian(ActivityItemBase item, E_UIWindows_Type winType)
    {
        // Only the ShenYuanZhengBa window type gets a tip handler.
        if (winType == E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_MainUI)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.ShenYuanZhengBa, HongDianHandler);
        }
    }

    private void HongDianHandler(int type, ActivityTipItem e)
    {
        // Maps the tip type back to its item and shows or hides that item's red dot from
        // e.IsActive.
        ActivityItemBase item = FindActivityItemByActivityTipTypes((ActivityTipTypes)type);
        if (item != null && item.HongDian)
        {
            item.HongDian.SetActive(e.IsActive);
        }
    }

    private ActivityItemBase FindActivityItemByActivityTipTypes(ActivityTipTypes tipType)
    {
        if (m_baseItems == null || m_baseItems.Count<=0)
        {
            return null;
        }

        // Only ShenYuanZhengBa maps to a team; other tip types search for None and match only an
        // item whose TeamType is None.
        ActivityTeamType teamType=ActivityTeamType.None;
        if (tipType ==ActivityTipTypes.ShenYuanZhengBa)
        {
            teamType = ActivityTeamType.ShenYuanZhengBa;
        }
        return m_baseItems.Find((item)=>{
            return item.TeamType == teamType;
        });
            
    }

    private void UnLoadHongDian()
    {
        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.ShenYuanZhengBa, HongDianHandler);
    }

    private ActivityItemBase CreateItem(UIGrid parent, ActivityAllVO vo)
    {
        // The template is cloned under the grid and activated before the team type is checked.
        GameObject item = NGUITools.AddChild(parent.gameObject, m_ActivityItem);
        item.SetActive(true);

        ActivityTeamType teamType = (ActivityTeamType)vo.ActivityTeam;
        // Each known team type gets its own item class, which is filled by SetData before it is
        // returned.
        if (teamType==ActivityTeamType.TianTiSai)
        {
            ActivityItemTT arena = new ActivityItemTT(item);
            arena.SetData(vo);
            return arena;
        }
        else if (teamType == ActivityTeamType.HunDunMoWang)
        {
            ActivityItemHDMW hunDunMowang = new ActivityItemHDMW(item);
            hunDunMowang.SetData(vo);
            return hunDunMowang;
        }
        else if (teamType == ActivityTeamType.HuangJinBuDui)
        {
            ActivityItemHJBD ItemHJBD = new ActivityItemHJBD(item);
            ItemHJBD.SetData(vo);
            return ItemHJBD;
        }
        else if (teamType == ActivityTeamType.ShuiJingHuanJing)
        {
            ActivityItemSJHJ ItemSJHJ = new ActivityItemSJHJ(item);
            ItemSJHJ.SetData(vo);
            return ItemSJHJ;
        }
        else if (teamType == ActivityTeamType.ShenYuanShangJinTask)
        {
            ActivityItemSYSJ ItemSYSJ = new ActivityItemSYSJ(item);
            ItemSYSJ.SetData(vo);
            return ItemSYSJ;
        }
        else if (teamType == ActivityTeamType.HuanYingSiYuan)
        {
            ActivityItemHYSY ItemHYSY = new ActivityItemHYSY(item);
            ItemHYSY.SetData(vo);
            return ItemHYSY;
        }
        else if (teamType == ActivityTeamType.ShenYuanZhengBa)
        {
            ActivityItemSYZHB ItemSYZHB = new ActivityItemSYZHB(item);
            ItemSYZHB.SetData(vo);
            return ItemSYZHB;
        }
        else if (teamType == ActivityTeamType.BaBieTa)
        {
            ActivityItemZMPT ItemZMPT = new ActivityItemZMPT(item);
            ItemZMPT.SetData(vo);
            return ItemZMPT;
        }

        return null;
    }

    public void UpdateTheItem(ActivityTeamType groupType, string param)
    {
        if (m_baseItems!=null && m_baseItems.Count>0)
        {
            // Updates the first item with a matching team type from the string and flags the grid
            // to lay out again.
            ActivityItemBase item = m_baseItems.Find(e => e.TeamType == groupType);
            if (item != null)
            {
                item.RefreshUI(param);
                m_RightGrid.repositionNow = true;
            }
        }
    }
    #endregion
}
