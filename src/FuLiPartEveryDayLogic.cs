/*
 * Runs a monthly sign-in window with two reward strips. The upper one has one slot per day of the
 * month, capped at 30. The lower one is a centered, scrollable strip of cumulative rewards, with a
 * row of tabs that marks the centered reward. InitializeComponent binds the controls, sends the
 * sign-in info query and calls InitController, which builds the item objects and the index-keyed
 * data maps. The public handlers then take server replies. GetDengluChouJiangNum decodes the day
 * mask through refeshSetDaily into TodayState, HaveGetDays and NotHavedays, which decide whether
 * the sign or make-up button shows, and it passes the claimed-reward mask to SetDailyItemsState,
 * which sets per-reward states and picks the reward to center. The item and data maps share
 * integer keys from 0, so InitController must fill them before any handler indexes into them, and
 * Close empties them so the next load can rebuild from key 0.
 */
using UnityEngine;
using System;
using AldaRix.UIEngine;
using Server;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using TMAudio;
using AldaRix.GameEngine;
using System.Collections.Generic;

/// <summary>
/// Window of type E_UIWindow_FuLiMeiRi at normal full-screen level; it is shown only inside the
/// FuLiLogic parent window, as Open enforces.
/// </summary>
public class FuLiPartEveryDayLogic : TMUIBase
{
    #region 内部成员

    #region 控件名称
	/// <summary>
	/// Child node names passed to the GetX lookups; they must match the prefab hierarchy.
	/// n_GoodsIcon, n_shuangbeishu, n_duigou, n_BtnGet, n_grid and the other item parts are looked
	/// up inside each day slot or reward item, not on the window.
	/// </summary>
	protected   const string    n_GoodsIcon             = "GoodsIcon";
	protected   const string    n_shuangbeishu            = "shuangbeishu";
	protected   const string    n_shuangbei             = "shuangbei";
	protected   const string    n_duigou                = "duigou";
	protected   const string    n_BtnGet                = "BtnGet";
	protected   const string    n_bg                    = "bg";
	protected   const string    n_bgLeft                = "bgLeft";
	protected   const string    n_bgRight               = "bgRight";
	protected   const string    n_denglu                = "denglu";
	protected   const string    n_tian                  = "tian";
    protected const string n_day = "day";
    protected   const string    n_labFin                = "labFin";
	protected   const string    n_yiwancheng            = "yiwancheng";
	protected   const string    n_grid                  = "grid";
    protected   const string    n_tab                   = "tab";
	protected   const string    n_tabselect             = "tabselect";
	protected   const string    n_HongDianTipIcon       = "HongDianTipIcon";

    protected   const string    n_BtnBuQian             = "BtnBuQian";
    protected   const string    n_BtnSign               = "BtnSign";
    protected   const string    n_monthcount            = "monthcount";
    protected   const string    n_buqian                = "buqian";
    protected   const string    n_leijiqiandao          = "leijiqiandao";
    protected   const string    n_zuanshi               = "zuanshi";
    protected const string n_item = "item";
    protected   const string    n_everyDayAward         = "everyDayAward";
    protected   const string    n_panelUp               = "panelUp";
    protected   const string    n_panelDown             = "panelDown";
    protected   const string    n_AwardUp               = "AwardUp";
    protected   const string    n_AwardDown             = "AwardDown";
    protected   const string    n_pointGrid             = "pointGrid";
    protected   const string    n_HuoDongTipIcon        = "HuoDongTipIcon";
    protected   const string    n_teQuanObj             = "teQuanObj";
    protected   const string    n_QQVip                 = "QQVip";
    protected   const string    n_QQ                    = "QQ";
    protected   const string    n_WX                    = "WX";

    #endregion

    #region 界面控件对象

    protected TMButton m_BtnBuQian;
    protected TMButton m_BtnSign;
    protected UILabel m_monthcount;
    protected UILabel m_buqian;
    protected UILabel m_leijiqiandao;
    protected UILabel m_zuanshi;
    protected UnityEngine.GameObject m_item;
    
    protected UnityEngine.GameObject m_tab;
	protected UnityEngine.GameObject m_tabselect;
    protected UnityEngine.GameObject m_everyDayAward;
    protected UnityEngine.GameObject m_HuoDongTipIcon;

    protected UIScrollView      m_panelUp;
	protected UIScrollView      m_panelDown;
	/// <summary>
	/// Grid of day slots; its existing children become dailySignItem entries 0..n-1, and further
	/// slots are cloned from m_everyDayAward.
	/// </summary>
	protected UIGrid            m_AwardUp;
    protected UIGrid            m_pointGrid;
    /// <summary>
    /// Container of the cumulative reward items; it carries the UICenterOnChild used for centering
    /// and the UIGrid that PlayAnimator repositions.
    /// </summary>
    protected UnityEngine.GameObject  m_AwardDown;

    protected UnityEngine.GameObject m_teQuanObj;
    protected UnityEngine.GameObject m_QQVip;
    protected UnityEngine.GameObject m_QQ;
    protected UnityEngine.GameObject m_WX;

    protected TMButton          m_BtnGet;

    protected UISprite          m_bg;
	protected UISprite          m_bgLeft;
	protected UISprite          m_bgRight;
	protected UISprite          m_yiwancheng;
	protected UISprite          m_day;
	protected UILabel           m_denglu;
	protected UILabel           m_tian;
	protected UILabel           m_labFin;
    protected UIGrid            m_grid;
    #endregion
    private UnityEngine.GameObject      mCenterTotalSignItem;
    /// <summary>
    /// Today's flag from the server day mask: 0 unsigned, 1 signed. Set by refeshSetDaily and by a
    /// successful SignTodayResult.
    /// </summary>
    private int                 TodayState = 0;
    /// <summary>
    /// Count of set bits in the day mask. It is used as the cumulative sign-in count and as how
    /// many leading day slots get a check mark.
    /// </summary>
    private int                 HaveGetDays = 0;
    /// <summary>
    /// Unset days before today, counting only days 1 to 29; a nonzero value swaps the sign button
    /// for the make-up button once today is signed.
    /// </summary>
    private int                 NotHavedays = 0;
    /// <summary>
    /// Make-up cost parsed from the BuQian system parameter in InitController; read by the make-up
    /// handler and the cost label in refeshSetDaily.
    /// </summary>
    private int                   BuQiancost = 0;
    /// <summary>
    ///  每天连续签到数据
    /// </summary>
    private DictionaryView<int, FuLiPartEveryDayItemData> dailySignData = new DictionaryView<int, FuLiPartEveryDayItemData>();
    /// <summary>
    ///  总签到数据
    /// </summary>
    private DictionaryView<int, FuLiPartEveryDayTotalItemData> dailyTotalSignData = new DictionaryView<int, FuLiPartEveryDayTotalItemData>();

    /// <summary>
    ///  每天连续签到界面
    /// </summary>
    public DictionaryView<int, UnityEngine.GameObject> dailySignItem = new DictionaryView<int, UnityEngine.GameObject>();
    /// <summary>
    ///  总签到界面
    /// </summary>
    public DictionaryView<int, UnityEngine.GameObject> dailyTotalSignItem = new DictionaryView<int, UnityEngine.GameObject>();

    /// <summary>
    /// GoodsIcons taken from GoodIconManager by RefreshDownIcon; GoodClear returns all of them on
    /// Close.
    /// </summary>
    private List<GoodsIcon> goodpool = new List<GoodsIcon>();

    private int                 mCenterTotalSignItemID = 1;

    /// <summary>
    /// Starts true and is cleared the first time a reward is centered. Nothing in this class sets
    /// it back, so the intro fade and animator run at most once per instance.
    /// </summary>
    private bool                isRefresh = true;
    #endregion
    #region 重载函数
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiMeiRi;
    }
    public override void Open()
    {
        // If the parent FuLiLogic window is missing or closed, this tab is recorded as the
        // parent's default and the parent is opened instead, without loading this layout.
        FuLiPartLogic pl = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiLogic) as FuLiPartLogic;
        if ((null == pl) || (!pl.isOpen()))
        {
            FuLiBaseLogic.DefaultEnum = (int)UIWinowsType();
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiLogic, true, true, true);
        }
        else
        {
            // Parent already open: this window is closed first if open, which empties the item and
            // data maps through Close, and the layout is then loaded again from empty.
            m_bIsFullScreenUI = true;
            if (isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_FULI_MeiRi);
            OpenForm();
        }

        
    }

    /// <summary>
    /// Binds the controls, forces the FuLi_VBG sprite on each existing day slot's background, sends
    /// the parameterless sign-in info query, then builds items and maps in InitController.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_BtnBuQian = GetTMButton(n_BtnBuQian);
        m_BtnSign = GetTMButton(n_BtnSign);
        m_monthcount = GetLabel(n_monthcount);
        m_buqian = GetLabel(n_buqian);
        m_leijiqiandao = GetLabel(n_leijiqiandao);
        m_zuanshi = GetLabel(n_zuanshi);
        m_item = GetGameObject(n_item);
        m_tab = GetGameObject(n_tab);
        m_tabselect = GetGameObject(n_tabselect);
        m_everyDayAward = GetGameObject(n_everyDayAward);
        m_HuoDongTipIcon = GetGameObject(n_HuoDongTipIcon);
        m_panelUp = GetUIScrollView(n_panelUp);
        m_panelDown = GetUIScrollView(n_panelDown);
        m_AwardUp = GetGrid(n_AwardUp);
        m_AwardDown = GetGameObject(n_AwardDown);
        m_pointGrid = GetGrid(n_pointGrid);
        for (int i = 0; i < m_AwardUp.transform.childCount; i++)
        {
            NetAtlasManagerEx.SetAtlasAndSprite(m_AwardUp.transform.GetChild(i).FindChild(n_shuangbei).gameObject, "local_Atlas", "FuLi_VBG");
        }

        m_teQuanObj = GetGameObject(n_teQuanObj);
        m_QQVip = GetGameObject(n_QQVip);
        m_QQ = GetGameObject(n_QQ);
        m_WX = GetGameObject(n_WX);

        //初始化界面
        GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo();
        InitController();

    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        // Fixed 150-wide make-up button; the BoxCollider gets the same width, with 40 height, so
        // clicks land anywhere on the visible button.
        m_BtnBuQian.pixelSnap = false;
        m_BtnBuQian.target.width = 150;
        m_BtnBuQian.transform.GetComponent<BoxCollider>().size = new Vector3(150, 40, 0);
    }
    
    
    private void RefreshUpIcon(GameObject icon, int index)
    {
        // Slot index uses the FuLiMeiRiVO record index + 1, so slot 0 shows record 1.
        // dailySignData must already hold key index; InitController adds it just before each call.
        FuLiMeiRiVO vo = ConfigVO<FuLiMeiRiVO>.Instance.GetData(index + 1);
        GoodsIcon goodsIcon = GetGameObject(n_GoodsIcon,icon).GetComponent<GoodsIcon>();
        UISprite shuangbeishu = GetGameObject(n_shuangbeishu, icon).GetComponent<UISprite>();
        GameObject shuangbei = GetGameObject(n_shuangbei, icon);
        NetAtlasManagerEx.SetAtlasAndSprite(shuangbei, "local_Atlas", "FuLi_VBG");
        GameObject duigou = GetGameObject(n_duigou,icon);
        GoodsData data = vo.GetGiftGoodData();
        // Without a gift, the icon keeps whatever goods data and click handler it already had.
        if (data != null)
        {
            goodsIcon.goodsData = data;
            goodsIcon.OnMouseButtonUp = (GameObject s) =>
            {
                TMTools.ShowTip(s.GetComponent<GoodsIcon>(), TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, s.GetComponent<GoodsIcon>().goodsData,
                    true, null, true, true);
            };
        }
        // FanBei 2 selects sprite "FuLi_V2". Values below 1 hide both the multiplier sprite and
        // its background.
        if (vo.FanBei >= 1)
        {
            shuangbeishu.spriteName = "FuLi_V" + vo.FanBei;
        }
        else
        {
            shuangbeishu.gameObject.SetActive(false);
            shuangbei.SetActive(false);
        }
        
        // Replaces the provisional ID i + 1 set by InitController with the record's own ID.
        dailySignData[index].ID = vo.ID;
    }

	/// <summary>
	/// Runs once the layout has loaded; only the platform privilege row is refreshed here.
	/// </summary>
	protected override void OnUILoadFinish(bool bSuccess)
	{
        UpdateTeQuanInfo();
	}

    /// <summary>
    ///  登陆签到数据
    /// </summary>
    /// <param name="e"></param>
    public void GetDengluChouJiangNum(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        // fields[2] is the day mask as an integer, and bit n stands for day n + 1.
        // Convert.ToString(13, 2) gives "1101", meaning days 1, 3 and 4 are signed; 0 gives "0".
        int signInDays = Global.SafeConvertToInt32(e.fields[2]);

        string daySignInStatus = System.Convert.ToString(signInDays, 2);
       
        string signInBitFlag = e.fields[3];
        // Must run before the labels: it sets HaveGetDays, NotHavedays and TodayState, which the
        // next lines read.
        refeshSetDaily(daySignInStatus);
        m_leijiqiandao.text = string.Format(TMLocalization.Get("STR_LEIJIQIANDAOCI6026"), (daySignInStatus != "0")?HaveGetDays:0);
        // With no signed days, the make-up count is the day number minus one, capped at 29 (day 12
        // gives 11, day 31 gives 29); otherwise it is NotHavedays.
        m_buqian.text = string.Format(TMLocalization.Get("STR_KEBUQIANCI6027"), ((HaveGetDays == 0 )?(Global.GetCorrectDateTime().Day <= 30 ? (Global.GetCorrectDateTime().Day)-1:29): NotHavedays));
        // fields[3] is the claimed-reward flag text. Its count of '|'-separated pieces, or 0 when
        // it is exactly "0", is stored as SeriesLoginGetAwardStep.
        string[] NumberStr = signInBitFlag.Split('|');
        int IsHaveGetDays = (daySignInStatus != "0") ? HaveGetDays : 0;
        int fields = (signInBitFlag != "0") ? NumberStr.Length : 0;
        Global.Data.MyHuoDongData.SeriesLoginGetAwardStep = fields;
        // Passes the cumulative count and the unsplit flag text; SetDailyItemsState converts that
        // text to an integer bit mask.
        SetDailyItemsState(IsHaveGetDays, signInBitFlag);

    }
    #endregion

    #region 界面逻辑
   /// <summary>
   /// Wires both buttons and builds every item and data map. Reply handlers index dailySignData,
   /// dailySignItem and dailyTotalSignItem by the keys assigned here, so this must run first.
   /// </summary>
   private void InitController()
	{
        // huafei stays a string: it becomes the cost label and is parsed again for the make-up
        // confirmation box.
        string huafei = ConfigSystemParam.GetSystemParamByName("BuQian", true);
        if (Global.Data.roleData.UserMoney < BuQiancost)
        {
            m_zuanshi.text = UIConst.Color_Str_Red + huafei + "[-]";
        }
        else
        {
            m_zuanshi.text = huafei;
        }
        // From here on, BuQiancost is what the make-up handler and refeshSetDaily compare money
        // against.
        BuQiancost = Global.SafeConvertToInt32(huafei);


        // Each time the lower strip centers an item, Center moves the tab marker to match.
        m_AwardDown.GetComponent<UICenterOnChild>().onCenter = Center;

      
        m_BtnSign.MouseLeftButtonUp = (GameObject s) =>
            {
                // The bag check reads the data entry whose key equals the day number. Keys run
                // from 0 to monthCount - 1, and when no entry has that key the check is skipped.
                int currentDay = Global.GetCorrectDateTime().Day;
                if (dailySignData != null && dailySignData.ContainsKey(currentDay))
                {
                    FuLiMeiRiVO vo = dailySignData[currentDay].GetStaticData();
                    if (vo != null)
                    {
                        // At least one free bag slot is needed before the sign request is sent.
                        if (GoodsManager.GetBaoGuoSpaceCount() < 1)
                        {
                            Super.HintMainText(TMLocalization.Get("STR_LINGQUSHIBAIBEIBAO5994"), 0, MainHintLogic.HintIconType.Goods);

                            return;
                        }
                    }
                }
                
                //播放声音
                TMAudioManager.Instance.PlaySound("HUD_Skill_Xie");

                // Today unsigned: the info query is sent with today's day number as argument,
                // unlike the parameterless form used to refresh.
                if (TodayState == 0)//当天未签到
                {
                    GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo(currentDay);
                }
                else
                {
                    // Already signed: the button is disabled and its red dot hidden, so the window
                    // matches the state.
                    Super.HintMainText(TMLocalization.Get("STR_JINRIYIJINGLINGQU6028"), 0, MainHintLogic.HintIconType.Goods);
                    m_BtnSign.isEnabled = false;
                    m_HuoDongTipIcon.gameObject.SetActive(false);
                }
            };

        m_BtnBuQian.MouseLeftButtonUp = (GameObject s) =>
            {
                // Money must cover BuQiancost; otherwise the guide window for getting more
                // currency opens instead.
                if (Global.Data.roleData.UserMoney >= BuQiancost)
                {
                    if (NotHavedays >= 0)
                    {
                        // Only confirming the box, which shows the cost parsed from huafei, sends
                        // the make-up request.
                        DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_BUQIANHOUKEHUODE6029"), (GameObject g) =>
                        {
                            GameInstance.Game.SendBuQian();
                        }, null, MsgBoxUILogic.MsgBoxBtnType.All, 40, int.Parse(huafei), string.Empty,string.Empty,-1,-1,-1);
                    }
                }
                else
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null);
                }
            };

        //初始化任务标签
        DictionaryView<int, FuLiMeiRiTotalVO> fuLiTotal = ConfigVO<FuLiMeiRiTotalVO>.Instance.GetData();
        // One tab per FuLiMeiRiTotalVO record. Missing tabs are cloned from m_tab and surplus ones
        // are hidden from the end: with 5 records and 7 tabs, children 6 and 5 are hidden.
        DictionaryView<int, FuLiMeiRiTotalVO>.Enumerator fuLiTotalIt = fuLiTotal.GetEnumerator();
        Transform pointGrideChildrenTransform = m_pointGrid.transform;
        int offCount = fuLiTotal.Count - pointGrideChildrenTransform.childCount;
        //需要添加
        if (offCount > 0)
        {
            for (int i = 0; i < offCount; i++)
            {
                var go = NGUITools.AddChild(m_pointGrid.gameObject, m_tab);
            }
        }
        else
        {
            //需要隐藏
            for (int i = 0; i < Mathf.Abs(offCount); i++)
            {
                pointGrideChildrenTransform.GetChild(pointGrideChildrenTransform.childCount - i - 1).gameObject.SetActive(false);
            }
        }
        // Asks the grid to lay out the cloned or hidden tabs again.
        m_pointGrid.repositionNow = true;

        //初始化物品列表
        int dailySignItemsOffCount = fuLiTotal.Count - dailyTotalSignItem.Count;
        //需要添加
        if (dailySignItemsOffCount > 0)
        {
            for (int i = 0; i < dailySignItemsOffCount; i++)
            {
                var go = NGUITools.AddChild(m_AwardDown, m_item);
                dailyTotalSignItem.Add(i, go);
            }
        }
        else
        {
            //需要隐藏
            for (int i = 0; i < Mathf.Abs(dailySignItemsOffCount); i++)
            {
              dailyTotalSignItem[dailyTotalSignItem.Count - i - 1].SetActive(false);
            }
        }

        // Data is rebuilt in config enumeration order: entry k gets the kth record key as its ID
        // and is drawn into item k.
        dailyTotalSignData.Clear();
        int index = 0;
        while (fuLiTotalIt.MoveNext())
        {
            FuLiPartEveryDayTotalItemData data = new FuLiPartEveryDayTotalItemData();
            data.ID = fuLiTotalIt.Current.Key;
            dailyTotalSignData.Add(index, data);
            // Reactivates items a previous hide pass turned off.
            dailyTotalSignItem[index].SetActive(true);
            RefreshDownIcon(dailyTotalSignItem[index], data);
            index++;
        }

        //时间-每月多少天
        DateTime dt = Global.GetCorrectDateTime();

        // Month label is the plain number. In multi-language builds it becomes the localized month
        // name, and the separate "month" node is hidden.
        m_monthcount.text = dt.Month.ToString();
        if (Context.IsMultiLanguage)
        {
            m_monthcount.text = SetYue(dt.Month);
            m_monthcount.transform.parent.Find("month").gameObject.SetActive(false);
        }
        // Day slots are capped at 30, so a 31st day has no slot of its own.
        int monthCount = DateTime.DaysInMonth(dt.Year, dt.Month);
        int today = dt.Day;
        if (monthCount > 30)
        {
            monthCount = 30;
        }

        // Existing grid children are keyed 0..n-1. The map is then grown with m_everyDayAward
        // clones, or trimmed by hiding from the end, until monthCount slots are visible.
        Transform transformGird = m_AwardUp.transform;
        for (int i = 0, imax = transformGird.childCount; i < imax; i++)
        {
            dailySignItem.Add(i, transformGird.GetChild(i).gameObject);
        }
        //显示哪些界面
        int signDailyItemsOffCount = monthCount - dailySignItem.Count;
        //需要添加
        if (signDailyItemsOffCount > 0)
        {
            for (int i = 0; i < signDailyItemsOffCount; i++)
            {
                var go = NGUITools.AddChild(m_AwardUp.gameObject, m_everyDayAward);
                go.SetActive(true);
                dailySignItem.Add(dailySignItem.Count, go);
            }
        }
        else
        {
            //需要隐藏
            for (int i = 0; i < Mathf.Abs(signDailyItemsOffCount); i++)
            {
              dailySignItem[dailySignItem.Count - i - 1].SetActive(false);
            }
        }

        // Data keys match slot keys 0..monthCount-1; RefreshUpIcon replaces each provisional ID i
        // + 1.
        dailySignData.Clear();
        for (int i = 0; i < monthCount; i++)
        {
            FuLiPartEveryDayItemData data = new FuLiPartEveryDayItemData();
            data.ID = i + 1;
            dailySignData.Add(i, data);
            this.RefreshUpIcon(dailySignItem[i], i);
        }
	}

   
       
    /// <summary>
    /// Turns the binary mask string into per-day flags, counts signed and missed days, sets
    /// TodayState and the button layout, then ticks the day slots.
    /// </summary>
    private void refeshSetDaily(string dayInfo)
    {
        
        // sitems[i] takes characters from the right end, so sitems[0] is the lowest bit (day 1),
        // and positions past the string stay "0". For "1101", sitems[0..3] are 1, 0, 1, 1.
        char[] charsitem = dayInfo.ToCharArray();
        string[] sitems = new string[32];
        HaveGetDays = 0;
        NotHavedays = 0;
        for (int i = 0; i < sitems.Length; ++i)
        {
            if (i < charsitem.Length)
            {
                //字符转化为0,1形式
                sitems[i] = charsitem[charsitem.Length - i - 1].ToString();
                // Counts every '1' in the string; scan order does not affect the count.
                if (charsitem[i].Equals('1'))
                {
                    HaveGetDays++;
                }
            }
            //不足的补0
            else
            {
                sitems[i] = "0";
            }        
        }


        DateTime correctDateTime = Global.GetCorrectDateTime();


        // Missed days are unset flags before today, limited to indices 0 to 28. On day 5 with
        // "1101", only index 1 is unset, so NotHavedays = 1.
        int today = correctDateTime.Day - 1;       
        for (int i = 0; i < today; i++)
        {
            if (sitems[i] == "0")
            {
                if (i < 29)
                {
                    NotHavedays++;
                }
            }

        }

        //设置型按钮可用状态
        //今天的状态
        TodayState = Global.SafeConvertToInt32(sitems[Global.GetCorrectDateTime().Day - 1]);
        // Unsigned today: the sign button shows, enabled with a red dot unless 30 days are already
        // counted, in which case it is disabled.
        if (TodayState == 0)
        {
            if (HaveGetDays < 30)
            {
                m_BtnSign.isEnabled = true;
                m_HuoDongTipIcon.gameObject.SetActive(true);
                m_BtnSign.gameObject.SetActive(true);
                m_BtnBuQian.gameObject.SetActive(false);
                m_zuanshi.gameObject.SetActive(false);
            }
            else
            {
                m_BtnSign.gameObject.SetActive(true);
                m_BtnSign.isEnabled = false;
                m_HuoDongTipIcon.gameObject.SetActive(false);
                m_BtnBuQian.gameObject.SetActive(false);
                m_zuanshi.gameObject.SetActive(false);
            }
        }
        else if (TodayState == 1)
        {
            // Signed today: missed days bring up the make-up button and its cost label; with none
            // missed, a disabled sign button remains.
            if (NotHavedays != 0)
            {
                m_BtnSign.gameObject.SetActive(false);
                m_HuoDongTipIcon.gameObject.SetActive(false);
                m_BtnBuQian.gameObject.SetActive(true);
                m_zuanshi.gameObject.SetActive(true);
            }
            else
            {
                m_BtnSign.gameObject.SetActive(true);
                m_HuoDongTipIcon.gameObject.SetActive(false);
                m_BtnBuQian.gameObject.SetActive(false);
                m_zuanshi.gameObject.SetActive(false);
                m_BtnSign.isEnabled = false;
            }
        }
        else
        {
            // Any other state is reported with the value appended to the hint.
            Super.HintMainText(TMLocalization.Get("STR_CUOWUDEZHUANGTAI6030") + TodayState, 0, MainHintLogic.HintIconType.Goods);
        }


        //时间-每月多少天
        DateTime dt = correctDateTime;
        // Month label and slot count are recomputed exactly as in InitController.
        int month = dt.Month;
        if (m_monthcount != null)
        {
            m_monthcount.text = month.ToString();
            if (Context.IsMultiLanguage)
            {
                m_monthcount.text = SetYue(month);
                m_monthcount.transform.parent.Find("month").gameObject.SetActive(false);
            }
        }
        int monthCount = DateTime.DaysInMonth(dt.Year, month);
        int today1 = dt.Day;
        if (monthCount > 30)
        {
            monthCount = 30;
        }
        // Loops to the larger of the slot count and monthCount, cloning any missing slot; slots
        // from monthCount on are hidden.
        int haveIconcount = dailySignItem.Count;
        int maxDaysCount = (monthCount <= haveIconcount) ? dailySignItem.Count : monthCount;
        for (int i = 0; i < maxDaysCount; i++)
        {
            GameObject iconItem = null;
            if (i >= haveIconcount )
            {
                var go = NGUITools.AddChild(m_AwardUp.gameObject, m_everyDayAward);
                dailySignItem.Add(dailySignItem.Count, go);
                iconItem = go;
            }
            else
            {
                iconItem = dailySignItem[i];
            }
            
            if (i < monthCount)
            {
                iconItem.SetActive(true);
                GameObject duigou = GetGameObject(n_duigou, iconItem);
                // Check marks go on the first HaveGetDays slots by count, not by which bits are
                // set: with "1101", slots 0 to 2 are ticked.
                if (i < HaveGetDays)
                {
                    duigou.SetActive(true);
                    // Only HaveGot is written; the other slots keep their MyState.
                    dailySignData[i].MyState = DailySignItemState.HaveGot;
                }
                else
                {
                    duigou.SetActive(false);
                }
            }
            else
            {
                iconItem.SetActive(false);
            }           
        }
        // Cost label turns red when money is below BuQiancost.
        if (Global.Data.roleData.UserMoney < BuQiancost)
        {
            m_zuanshi.text = UIConst.Color_Str_Red + BuQiancost.ToString();
        }
        else
        {
            m_zuanshi.text = BuQiancost.ToString();
        }
    }

    //登陆豪礼抽奖物品
    public void DengLuHaoLiChouJiangWuPin(MUSocketConnectEventArgs e)
    {
        // fields[0] is the result code. Only "0" changes state, by applying the claimed-reward
        // mask in fields[2].
        Super.HideNetWaiting();

        string ResultList = e.fields[0];

        switch (ResultList)
        {
            case "0":
                {
                    UpdateTotalSignStates(e.fields[2]);
                    break;
                }
            // Codes 1 to 12 each show their own localized hint, and unknown codes are ignored;
            // SignTodayResult uses the same table.
            case "1":
                {
                    Super.HintMainText(TMLocalization.Get("STR_RIQICUOWU6031"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "2":
                {
                    Super.HintMainText(TMLocalization.Get("STR_GAIRIYIJINGQIANGUO6032"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "3":
                {
                    Super.HintMainText(TMLocalization.Get("STR_YIJINGLINGQUGUOBEN6033"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "4":
                {
                    Super.HintMainText(TMLocalization.Get("STR_QIANDAOCISHUBUZU6034"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "5":
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHAOBUDAODUIYINGPEI6035"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "6":
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGQING2946"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "7":
                {
                    Super.HintMainText(TMLocalization.Get("STR_XIAOXICANSHUCUOWU6036"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "8":
                {
                    Super.HintMainText(TMLocalization.Get("STR_QINGSHUAXINJIEMIANZAI357"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "9":
                {
                    Super.HintMainText(TMLocalization.Get("STR_MEIYOUKEBUQIANDE6039"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "10":
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUQIANQIANBUGOU6040"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "11":
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUQIANZUANSHIBUZU6041"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "12":
                {
                    Super.HintMainText(TMLocalization.Get("STR_DENGLUXINXISHIXIAO4909"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    public void SignTodayResult(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();

        string result = e.fields[0];
        // Success counts today locally, marks it signed, then re-sends the parameterless info
        // query so the day mask can be fetched again.
        string bitFlag = e.fields[2];

        switch (result)
        {
            case "0":
                {
                    Super.HintMainText(TMLocalization.Get("STR_QIANDAOCHENGGONG6037"), 0, MainHintLogic.HintIconType.Goods);
                    HaveGetDays++;
                    TodayState = 1;
                    GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo();
                    break;
                }
            case "1":
                {
                    Super.HintMainText(TMLocalization.Get("STR_RIQICUOWU6031"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "2":
                {
                    Super.HintMainText(TMLocalization.Get("STR_GAIRIYIJINGQIANGUO6032"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "3":
                {
                    Super.HintMainText(TMLocalization.Get("STR_YIJINGLINGQUGUOBEN6033"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "4":
                {
                    Super.HintMainText(TMLocalization.Get("STR_QIANDAOCISHUBUZU6034"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "5":
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHAOBUDAODUIYINGPEI6035"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "6":
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGQING2946"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "7":
                {
                    Super.HintMainText(TMLocalization.Get("STR_XIAOXICANSHUCUOWU6036"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "8":
                {
                    Super.HintMainText(TMLocalization.Get("STR_QINGSHUAXINJIEMIANZAI357"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "9":
                {
                    Super.HintMainText(TMLocalization.Get("STR_MEIYOUKEBUQIANDE6039"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "10":
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUQIANQIANBUGOU6040"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "11":
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUQIANZUANSHIBUZU6041"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case "12":
                {
                    Super.HintMainText(TMLocalization.Get("STR_DENGLUXINXISHIXIAO4909"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    private void ShowGoodsTip(object icon, MouseEvent e)
    {
        // Only GoodsIcon senders are handled; ids of 1 or less show no tip, while larger ids get a
        // tip built from a dummy GoodsData.
        GoodsIcon item_GoodsIcon = icon as GoodsIcon;
        if (null == item_GoodsIcon)
        {
            return;
        }

        String goodsId = Convert.ToString(item_GoodsIcon.GoodsId);
        if (string.Empty == goodsId)
        {
            return;
        }

        int id = Convert.ToInt32(goodsId);

        if (1 < id)
        {
            GoodsData systemBoxItem = GoodsManager.GetDummyGoodsDataMu(id, 0, 0, 0, 0, 1, 0, 0, null);
            TMTools.ShowTip(item_GoodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, systemBoxItem);
        }
    }

    /// <summary>
    /// 根据资料设置类型界面的状态
    /// </summary>
    private void SetDailyItemsState(int leiJiDengLuCount, string dailyStates)
    {
        // Gives each cumulative reward a state. Below its totalSignInCount it is None; otherwise
        // it is HaveGot when bit aggregate of the flag mask is set, and CanGet when not.
        DictionaryView<int, FuLiPartEveryDayTotalItemData>.Enumerator ite = dailyTotalSignData.GetEnumerator();

        // aggregate is the position in dailyTotalSignData and the key into dailyTotalSignItem;
        // stateID and cantID hold the first CanGet and the first None position.
        int aggregate = 0;
        int stateID = -1;//可领取状态的奖励
        int cantID = -1;//未达成的奖励
        while (ite.MoveNext())
        {
            FuLiMeiRiTotalVO vo = ite.Current.Value.GetStaticData();
            //累计达到领取的天数
            if (leiJiDengLuCount < vo.totalSignInCount)
            {
                ite.Current.Value.mState = DailySignItemState.None;
                if (cantID < 0)
                {
                    cantID = aggregate;
                }
            }
            else
            {
                //bit标识位
                if (Global.GetIntSomeBit(Global.SafeConvertToInt32(dailyStates), aggregate) == 1)
                {
                    ite.Current.Value.mState = DailySignItemState.HaveGot;
                }
                else
                {
                    ite.Current.Value.mState = DailySignItemState.CanGet;
                    if (stateID < 0)
                    {
                        stateID = aggregate;
                    }
                }
            }
            this.RefreshDownIcon(dailyTotalSignItem[aggregate], ite.Current.Value);
            aggregate++;
        }
        ite.Dispose();
        //筛选第一个需要做动画的
        if (stateID < 0)
        {
            if (cantID < 0)
            {
                stateID = 0;
            }
            else
            {
                stateID = cantID;
            }
        }
        //此时aggregate 高出1；
        aggregate = aggregate - 1;
        // Neighbors wrap around: with 4 items, stateID 0 gives CurrentLast 1 and CurrentFront 3,
        // and stateID 3 gives 0 and 2. The Count <= 0 branch only keeps the modulo away from zero.
        int CurrentLast = (dailyTotalSignItem.Count <= 0) ? (stateID + 1) : ((stateID + dailyTotalSignItem.Count + 1) % dailyTotalSignItem.Count);
        int CurrentFront = (dailyTotalSignItem.Count <= 0) ? (stateID - 1) : ((stateID + dailyTotalSignItem.Count - 1) % dailyTotalSignItem.Count);

        while (aggregate >= 0)
        {
            // Intro runs only on the first fill and only when item 0 is focused. It and its two
            // neighbors start transparent and their gifts scale in, the focus after 1 s and the
            // neighbors after 1.4 s; every other case makes items opaque.
            if (isRefresh && stateID == 0)
            {
                if (aggregate == CurrentFront || stateID == aggregate || aggregate == CurrentLast)
                {
                    UIWidget uiwidget = dailyTotalSignItem[aggregate].GetComponent<UIWidget>();
                    uiwidget.alpha = 0;
                    PlayTween(dailyTotalSignItem[aggregate], (stateID != aggregate) ? 1.4f : 1);
                }
                else
                {
                    UIWidget uiwidget = dailyTotalSignItem[aggregate].GetComponent<UIWidget>();
                    uiwidget.alpha = 1;
                }
            }
            else
            {
                UIWidget uiwidget = dailyTotalSignItem[aggregate].GetComponent<UIWidget>();
                uiwidget.alpha = 1;
            }
            aggregate--;
        }
        if (stateID >= 0)
        {
            // Only the first time, and only for item 0, PlayAnimator runs when centering finishes;
            // the callback removes itself so later centering does not replay it.
            if (isRefresh)
            {
                isRefresh = false;
                if(stateID == 0)
                    m_AwardDown.GetComponent<UICenterOnChild>().onFinished = () =>
                    {

                        PlayAnimator(stateID);

                        m_AwardDown.GetComponent<UICenterOnChild>().onFinished = null;
                    };
            }
            //居中
            m_AwardDown.GetComponent<UICenterOnChild>().CenterOn(dailyTotalSignItem[stateID].transform);
        }
    }

     

    /// <summary>
    /// Applies a new claimed-reward mask after a claim. Set bits become HaveGot and are redrawn.
    /// Unset items keep the state SetDailyItemsState gave them and only feed the focus choice: None
    /// sets cantID, any other state sets stateID.
    /// </summary>
    private void UpdateTotalSignStates(string dailyStates)
    {
        DictionaryView<int, FuLiPartEveryDayTotalItemData>.Enumerator ite = dailyTotalSignData.GetEnumerator();

        int aggregate = 0;
        int stateID = -1;//可领取状态的奖励
        int cantID = -1;//未达成的奖励

        while (ite.MoveNext())
        {
            if (Global.GetIntSomeBit(Global.SafeConvertToInt32(dailyStates), aggregate) == 1)
            {
                ite.Current.Value.mState = DailySignItemState.HaveGot;
                RefreshDownIcon(dailyTotalSignItem[aggregate], ite.Current.Value);
            }
            else if (ite.Current.Value.mState == DailySignItemState.None)
            {
                if (cantID < 0)
                {
                    cantID = aggregate;
                }
            }
            else
            {
                if (stateID < 0)
                {
                    stateID = aggregate;
                }
            }
            aggregate++;
        }
        ite.Dispose();
        //筛选第一个需要做动画的
        if (stateID < 0)
        {
            if (cantID < 0)
            {
                stateID = 0;
            }
            else
            {
                stateID = cantID;
            }
        }
        //此时aggregate 高出1；
        aggregate = aggregate - 1;
        int CurrentLast = (dailyTotalSignItem.Count <= 0) ? (stateID + 1) : ((stateID + dailyTotalSignItem.Count + 1) % dailyTotalSignItem.Count);
        int CurrentFront = (dailyTotalSignItem.Count <= 0) ? (stateID - 1) : ((stateID + dailyTotalSignItem.Count - 1) % dailyTotalSignItem.Count);

        while (aggregate >= 0)
        {
            // Same fade rule as SetDailyItemsState, but without PlayTween, so the gift icons are
            // not scaled again.
            if (isRefresh && stateID == 0)
            {
                if (aggregate == CurrentFront || stateID == aggregate || aggregate == CurrentLast)
                {
                    UIWidget uiwidget = dailyTotalSignItem[aggregate].GetComponent<UIWidget>();
                    uiwidget.alpha = 0;
                }
                else
                {
                    UIWidget uiwidget = dailyTotalSignItem[aggregate].GetComponent<UIWidget>();
                    uiwidget.alpha = 1;
                }
            }
            else
            {
                UIWidget uiwidget = dailyTotalSignItem[aggregate].GetComponent<UIWidget>();
                uiwidget.alpha = 1;
            }
            aggregate--;
        }
        if (stateID >= 0)
        {
            if (isRefresh)
            {
                isRefresh = false;
                if (stateID == 0)
                    m_AwardDown.GetComponent<UICenterOnChild>().onFinished = () =>
                    {
                        PlayAnimator(stateID);
                        m_AwardDown.GetComponent<UICenterOnChild>().onFinished = null;
                    };
            }
            //居中
            m_AwardDown.GetComponent<UICenterOnChild>().CenterOn(dailyTotalSignItem[stateID].transform);
        }
    }

    /// <summary>
    /// Repositions the grid, then sets playState 1 on the centered item, 3 on the next and 2 on the
    /// previous, with the same wrap-around as the callers. A widget is made transparent only when
    /// its state actually changes, so a repeated call leaves running animations alone.
    /// </summary>
    void PlayAnimator(int current)
    {

        int CurrentLast = (dailyTotalSignItem.Count <= 0) ? (current + 1) : ((current + dailyTotalSignItem.Count + 1) % dailyTotalSignItem.Count);
        int CurrentFront = (dailyTotalSignItem.Count <= 0) ? (current - 1) : ((current + dailyTotalSignItem.Count - 1) % dailyTotalSignItem.Count);
        m_AwardDown.GetComponent<UIGrid>().repositionNow = true;
        Animator anim = dailyTotalSignItem[current].GetComponent<Animator>();
        if (anim != null)
        {
            anim.enabled = true;
            if (anim.GetInteger("playState") != 1)
            {
                UIWidget uiwidget = dailyTotalSignItem[current].GetComponent<UIWidget>();
                uiwidget.alpha = 0;
                anim.SetInteger("playState", 1);
            }
        }

        Animator anim1 = dailyTotalSignItem[CurrentLast].GetComponent<Animator>();
        if (anim1 != null)
        {
            anim1.enabled = true;
            if (anim1.GetInteger("playState") != 3)
            {
                UIWidget uiwidget = dailyTotalSignItem[CurrentLast].GetComponent<UIWidget>();
                uiwidget.alpha = 0;
                anim1.SetInteger("playState", 3);
            }
        }

        Animator anim2 = dailyTotalSignItem[CurrentFront].GetComponent<Animator>();
        if (anim2 != null)
        {
            anim2.enabled = true;
            if (anim2.GetInteger("playState") != 2)
            {
                UIWidget uiwidget = dailyTotalSignItem[CurrentFront].GetComponent<UIWidget>();
                uiwidget.alpha = 0;
                anim2.SetInteger("playState", 2);
            }
        }
    }

    /// <summary>
    /// onCenter handler: finds the key of the centered item and moves m_tabselect onto the tab with
    /// that index; an item not found in the map falls back to tab 0.
    /// </summary>
    private void Center(GameObject centerGameObject)
    {
        DictionaryView<int, GameObject>.Enumerator item = dailyTotalSignItem.GetEnumerator();

        int currentCenterIndex = 0;
        while (item.MoveNext())
        {
            if (item.Current.Value == centerGameObject)
            {
                currentCenterIndex = item.Current.Key;
                break;
            }
        }

        Transform childTransForm = m_pointGrid.transform.GetChild(currentCenterIndex);
        if (childTransForm != null)
        {
            m_tabselect.transform.localPosition = childTransForm.gameObject.transform.localPosition;
        }
    }


    /// <summary>
    /// With delelyTime above 0, each gift icon in the item's grid scales from zero to full size
    /// over 0.2 s after that delay, reusing any TweenScale it has; with the default -1 only the
    /// grid is repositioned.
    /// </summary>
    private void PlayTween(GameObject icon, float delelyTime = -1)
    {
        TMButton m_BtnGet = GetTMButton(n_BtnGet, icon);
        UISprite m_bg = GetSprite(n_bg, icon);
        UISprite m_bgLeft = GetSprite(n_bgLeft, icon);
        UISprite m_bgRight = GetSprite(n_bgRight, icon);
        UISprite m_yiwancheng = GetSprite(n_yiwancheng, icon);
        UILabel m_denglu = GetLabel(n_denglu, icon);
        UILabel m_tian = GetLabel(n_tian, icon);
        UILabel m_day = GetLabel(n_day, icon);
        UILabel m_labFin = GetLabel(n_labFin, icon);
        GameObject m_HongDianTipIcon = GetGameObject(n_HongDianTipIcon, icon);
        UIGrid m_grid = GetGrid(n_grid, icon);

        if (m_grid != null)
        {
            int childCount = m_grid.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                GoodsIcon goodsIcon = m_grid.transform.GetChild(i).GetComponent<GoodsIcon>();
                if (delelyTime > 0)
                {
                    goodsIcon.transform.localScale = Vector3.zero;
                    TweenScale tweenScale = goodsIcon.gameObject.GetComponent<TweenScale>();
                    if (tweenScale == null)
                    {
                        tweenScale = goodsIcon.gameObject.AddComponent<TweenScale>();
                    }
                    tweenScale.from = Vector3.zero;
                    tweenScale.to = Vector3.one;
                    tweenScale.duration = 0.2f;
                    tweenScale.delay = delelyTime;
                    tweenScale.PlayForward();
                }
                m_grid.repositionNow = true;
            }
        }
    }


    /// <summary>
    /// 刷新底部底部图标(状态）
    /// </summary>
    /// <param name="icon"></param>
    /// <param name="data"></param>
    private void RefreshDownIcon(GameObject icon, FuLiPartEveryDayTotalItemData data, float delelyTime = -1)
    {
        // These lookups search inside this item, not the window; the locals share names with the
        // window fields but do not change them.
        TMButton m_BtnGet = GetTMButton(n_BtnGet, icon);
        UISprite m_bg = GetSprite(n_bg, icon);
        UISprite m_bgLeft = GetSprite(n_bgLeft, icon);
        UISprite m_bgRight = GetSprite(n_bgRight, icon);
        UISprite m_yiwancheng = GetSprite(n_yiwancheng, icon);
        UILabel m_denglu = GetLabel(n_denglu, icon);
        UILabel m_tian = GetLabel(n_tian, icon);
        UILabel m_day = GetLabel(n_day, icon);
        UILabel m_labFin = GetLabel(n_labFin, icon);
        GameObject m_HongDianTipIcon = GetGameObject(n_HongDianTipIcon, icon);
        UIGrid m_grid = GetGrid(n_grid, icon);

        FuLiMeiRiTotalVO vo = data.GetStaticData();
        // Shows the cumulative day count this reward requires.
        m_day.text = vo.totalSignInCount.ToString();
        DictionaryView<int, GoodsData> gifts = vo.GetGiftGoodData();
        // A claim needs as many free bag slots as the reward has gifts. The handler is reassigned
        // on every refresh, so it always sends the ID of the item's current record.
        m_BtnGet.MouseLeftButtonUp = (GameObject e) =>
            {
                if (vo != null)
                {
                    if (gifts != null && GoodsManager.GetBaoGuoSpaceCount() < gifts.Count)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_LINGQUSHIBAIBEIBAO5994"), 0, MainHintLogic.HintIconType.Goods);
                        return;
                    }

                    GameInstance.Game.SpriteGetSeriesLoginAwardGiftCmd(vo.ID);
                }
            };
		// 物品图标
        if (m_grid != null && gifts != null && gifts.Count > 0)
        {
            // Gifts past the grid's current child count get pooled icons: check mark removed,
            // drag-to-scroll added, data and tip attached, tracked in goodpool. Gifts within the
            // child count reuse the existing child as it is.
            int childCount = m_grid.transform.childCount;
            int giftCount = 0;

            DictionaryView<int, GoodsData>.Enumerator em =gifts.GetEnumerator();
            while (em.MoveNext())
            {
              GoodsIcon goodsIcon = null;

              if (giftCount >= childCount)
              {
                  GoodsData goodsData = em.Current.Value;
                  goodsIcon = GoodIconManager.GetGoodsIcon();
                  goodsIcon.SetPartent(m_grid.transform);
                  InitDuiHao(goodsIcon);
                  if (goodsIcon.gameObject.GetComponent<UIDragScrollView>() == null)
                  {
                      goodsIcon.gameObject.AddComponent<UIDragScrollView>();
                  }

                  if (goodsData != null)
                  {
                      goodsIcon.goodsData = goodsData;
                      goodsIcon.OnMouseButtonUp = (GameObject s) =>
                      {
                          TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodsData,
                              true, null, true, true);
                      };
                  }
                  goodpool.Add(goodsIcon);

              }
              else
              {
                  Transform childTransform = m_grid.transform.GetChild(giftCount);
                  if (childTransform != null)
                  {
                      goodsIcon = childTransform.GetComponent<GoodsIcon>();
                  }
              }
              if(delelyTime >0)
              {
                  goodsIcon.transform.localScale = Vector3.zero;
                  TweenScale tweenScale = goodsIcon.gameObject.AddComponent<TweenScale>();
                  tweenScale.from = Vector3.zero;
                  tweenScale.to = Vector3.one;
                  tweenScale.duration = 0.2f;
                  tweenScale.delay = delelyTime;
                  tweenScale.PlayForward();
              }
              giftCount++;
            }
            m_grid.repositionNow = true;
        }


        

        // None: claim button visible but disabled. HaveGot: button hidden and the completed mark
        // shown. Any other state (CanGet): button enabled with a red dot.
        if (data.mState == DailySignItemState.None)
        {
            m_BtnGet.isEnabled = false;
            m_BtnGet.gameObject.SetActive(true);
            m_HongDianTipIcon.SetActive(false);
            m_yiwancheng.gameObject.SetActive(false);
        }
        else if (data.mState == DailySignItemState.HaveGot)
        {
            m_BtnGet.isEnabled = true;
            m_BtnGet.gameObject.SetActive(false);
            m_HongDianTipIcon.SetActive(false);
            m_yiwancheng.gameObject.SetActive(true);
        }
        else
        {
            m_BtnGet.isEnabled = true;
            m_BtnGet.gameObject.SetActive(true);
            m_HongDianTipIcon.SetActive(true);
            m_yiwancheng.gameObject.SetActive(false);
        }
       // Every refresh puts the tab marker back on tab 0; a later centering moves it through
       // Center.
       m_tabselect.transform.localPosition = m_pointGrid.transform.GetChild(0).gameObject.transform.localPosition;
	}


    /// <summary>
    /// Pooled icons are released first. All item and data maps are emptied, and InitController
    /// refills them on the next load.
    /// </summary>
    public override void Close()
    {
        // Passing true also strips the SelectDuiHao child from each pooled icon before it goes
        // back.
        GoodClear(true);
        //关闭界面时，
        if (dailySignItem != null)
        {
            dailySignItem.Clear();
        }
        if (dailySignData != null)
        {
            dailySignData.Clear();
        }
        if (dailyTotalSignItem != null)
        {
            dailyTotalSignItem.Clear();
        }
        if (dailySignItem != null)
        {
            dailySignItem.Clear();
        }
        if (dailyTotalSignData != null)
        {
            dailyTotalSignData.Clear();
        }

        mCenterTotalSignItem = null;
        base.Close();
    }

    /// <summary>
    /// Destroys each pooled icon's TweenScale so a reused icon carries no leftover scale-in,
    /// returns it to GoodIconManager, then empties the list.
    /// </summary>
    private void GoodClear(bool isClear = false)
    {
        if (goodpool != null)
        {
            for (int i = 0, imax = goodpool.Count; i < imax; ++i)
            {
                GoodsIcon icon = goodpool[i];

                TweenScale tscale = icon.GetComponent<TweenScale>();
                if (tscale != null)
                {
                    GameObject.Destroy(tscale);
                }
                if (isClear)
                {
                    InitDuiHao(icon);
                }
                GoodIconManager.ReleaseGoodsIcon(icon);
            }
            goodpool.Clear();
        }
    }

    /// <summary>
    /// Maps a reward type flag from the privilege parameter to its localized name: "1", "2" and "3"
    /// have names, and anything else gives an empty string.
    /// </summary>
    string AwardStr(string flag)
    {
        switch (flag)
        {
            case "1":
                return TMLocalization.Get("STR_Common_Gold");
            case "2":
                return TMLocalization.Get("STR_GUAJI_ZuanShi");
            case "3":
                return TMLocalization.Get("STR_JINGYAN1010");
            default:
                break;
        }
        return string.Empty;
    }

    public void UpdateTeQuanInfo()
    {
        // With sharing off, the whole privilege row is hidden and the parameter is not read.
        if (ShareManager.ShareOpen)
        {
            bool valid = false;
            string prv = ConfigSystemParam.GetSystemParamByName("TencentPrivilege_SignUp", false);
            // Segments by index: 0 Weixin, 1 QQ privilege, 2 QQ VIP, 3 super VIP. Each is
            // comma-separated, with [1] the reward type for AwardStr and [2] the amount, so a
            // segment "a,2,50" shows AwardStr("2") and 50.
            string[] prvInfo = prv.Split('|');//wx|qq|qqvip|sqqvip
            string[] awards = null;
            switch (PlatSDKMgr.MsdkPlatform)
            {
                case Msdk.ePlatform.ePlatform_QQ:
                    //普通或超级 VIP
                    if (TencentPluginMgr._QQvip.Super || TencentPluginMgr._QQvip.Normal)
                    {
                        if (TencentPluginMgr._QQvip.Super)
                        {
                            awards = prvInfo[3].Split(',');//金币/钻石，数量
                        }
                        else
                        {
                            awards = prvInfo[2].Split(',');//金币/钻石，数量
                        }

                        valid = true;
                        m_QQVip.SetActive(true);
                        UILabel l = m_QQVip.GetComponentInChildren<UILabel>();
                        if (l)
                        {
                            l.text = TencentPluginMgr._QQvip.Super ? string.Format(TMLocalization.Get("STR_CHAOJIHUIYUANEWAI6042"), AwardStr(awards[1]), awards[2]) : 
                                string.Format(TMLocalization.Get("STR_HUIYUANEWAIJIANGLI6043"), AwardStr(awards[1]), awards[2]);
                        }
                        UISprite icon = m_QQVip.GetComponentInChildren<UISprite>();
                        if (icon)
                            icon.spriteName = TencentPluginMgr._QQvip.Super ? "Icon_CJHuiYuan" : "Icon_QQHuiYuan2";

                    }
                    else
                    {
                        m_QQVip.SetActive(false);
                    }

                    // The QQ privilege line does not depend on VIP; either line alone makes the
                    // row visible.
                    m_QQ.SetActive(ShareManager.Tencent_Privilege);
                    if (ShareManager.Tencent_Privilege)
                    {
                        valid = true;
                        awards = prvInfo[1].Split(',');//金币/钻石，数量
                        UILabel l = m_QQ.GetComponentInChildren<UILabel>();
                        if (l)
                        {
                            l.text = string.Format(TMLocalization.Get("STR_YOUXITEQUANZHUANXIANG6044"), AwardStr(awards[1]), awards[2]);
                        }
                    }
                    break;
                case Msdk.ePlatform.ePlatform_Weixin:
                    m_WX.SetActive(ShareManager.Tencent_Privilege);
                    if (ShareManager.Tencent_Privilege)
                    {
                        valid = true;
                        awards = prvInfo[0].Split(',');//金币/钻石，数量
                        UILabel l = m_WX.GetComponentInChildren<UILabel>();
                        if (l)
                        {
                            l.text = string.Format(TMLocalization.Get("STR_WEIXINYOUXITEQUAN6045"), AwardStr(awards[1]), awards[2]);
                        }
                    }
                    break;
            }

            // Platforms other than QQ and Weixin leave valid false, which hides the row.
            m_teQuanObj.SetActive(valid);
            if (valid)
            {
                UIGrid grid = m_teQuanObj.GetComponent<UIGrid>();
                if (grid)
                {
                    grid.repositionNow = true;
                }
            }
        }
        else
        {
            m_teQuanObj.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the child named SelectDuiHao if present, so icons taken from or returned to the
    /// pool carry no leftover mark.
    /// </summary>
    private void InitDuiHao(GoodsIcon goodsIcon)
    {
        Transform t = goodsIcon.transform.FindChild("SelectDuiHao");
        if(null != t)
        {
            GameObject.Destroy(t.gameObject);
        }
    }
    #endregion
    /// <summary>
    ///  月份转化为语言类型
    /// </summary>
    /// <param name="_num"></param>
    /// <returns></returns>
    private string SetYue(int _num)
    {
        // Months 1 to 12 map to their own localized names; any other number gets the generic key.
        switch (_num)
        {
            case 1:
                return TMLocalization.Get("STR_YIYUE86");
            case 2:
                return TMLocalization.Get("STR_ERYUE87");                
            case 3:
                return TMLocalization.Get("STR_SANYUE88");                
            case 4:
                return TMLocalization.Get("STR_SIYUE89");                
            case 5:
                return TMLocalization.Get("STR_WUYUE90");                
            case 6:
                return TMLocalization.Get("STR_LIUYUE91");                
            case 7:
                return TMLocalization.Get("STR_QIYUE92");              
            case 8:
                return TMLocalization.Get("STR_BAYUE93");                
            case 9:
                return TMLocalization.Get("STR_JIUYUE94");
            case 10:
                return TMLocalization.Get("STR_SHIYUE95");               
            case 11:
                return TMLocalization.Get("STR_SHIYIYUE96");                 
            case 12:
                return TMLocalization.Get("STR_SHIERYUE97");               
            default:
                return TMLocalization.Get("STR_YUE500");                
        }
    }

}
