/*
 * Shows a full-screen list of the player's BangHui members that can be sorted by column and
 * filtered to online members, offers a per-member action menu, and gives leaders an application
 * list with a recruit broadcast. Open loads the prefab, and InitializeComponent binds the controls
 * and asks the server for the BangHui detail and member list. The public RefreshZhanMengInfo,
 * RefreshUI, RefreshItemList and NotifyBangHuiMemberZhiWu methods take the results. Sorting goes
 * through SetSortType, which stores the chosen column and direction and then rebuilds the rows in
 * RfreshMemberList, so new data keeps the last chosen order. Application rows are built from the
 * shared Super.GData.BangHuiUIItemQueue, and accepting or refusing one removes its entry from that
 * queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;

public class FightTeamManagerLogic : TMUIBase
{
    #region static const string ctrl

    /// <summary>
    /// Names of child objects looked up in InitializeComponent; each must match a node name in the
    /// loaded prefab, or the lookup returns nothing and the wiring that follows fails.
    /// </summary>
    protected const string n_Btn_Break = "Btn_Break";
    protected const string n_Btn_Quit = "Btn_Quit";
    protected const string n_Btn_TeamList = "Btn_TeamList";
    protected const string n_Btn_ApplayList = "Btn_ApplayList";

    protected const string n_ShowOnlineTab = "ShowOnlineTab";

    protected const string n_LvBtn = "LvBtn";
    protected const string n_InfoBtn = "InfoBtn";
    protected const string n_ZhiWuBtn = "ZhiWuBtn";
    protected const string n_ZhanGongBtn = "ZhanGongBtn";
    protected const string n_HuZhuBtn = "HuZhuBtn";
    protected const string n_YunShiBtn = "YunShiBtn";
    protected const string n_LingHunBtn = "LingHunBtn";
    protected const string n_OnLineStateBtn = "OnLineStateBtn";
    protected const string n_RoleItem = "RoleItem";

    /// <summary>
    /// Two panels: the member list, and the application list that sits over it and opens from
    /// Btn_ApplayList.
    /// </summary>
    protected const string n_FightTeamListUI = "FightTeamListUI";
    protected const string n_FightTeamApplyListUI = "FightTeamApplyListUI";

    protected const string n_RolesGrid = "RolesGrid";
    private const string n_ApplyListTiShi = "ApplyListTiShi";

    protected const string n_BtnRefresh = "BtnRefresh";
    protected const string n_BtnClear = "BtnClear";
    protected const string n_Btn_CallUp = "Btn_CallUp";

    /// <summary>
    /// These controls are searched for only under the application-list panel, so the same names
    /// elsewhere in the prefab do not clash.
    /// </summary>
    protected const string n_toggleAutoApply = "toggleAutoApply";
    protected const string n_NoApplyRequest = "NoApplyRequest";
    protected const string n_HaveApplyRequest = "HaveApplyRequest";
    protected const string n_ApplyRoleItem = "ApplyRoleItem";
    protected const string n_ApplyUIMask = "ApplyUIMask";
    protected const string n_ApplyGrid = "ApplyGrid";

    #endregion

    /// <summary>
    /// Read by the static CheckCanChuanGong; when it is null or the window is closed, that check
    /// skips the BangHui level test.
    /// </summary>
    public static FightTeamManagerLogic Instance = null;

    /// <summary>
    /// 公会招募冷却时间（秒）
    /// </summary>
    public static int RecruitCD = 30;
    /// <summary>
    /// 传道经验差值
    /// </summary>
    public static int ChuanDaoJiBieCha = -1;
    /// <summary>
    /// 主动传道次数
    /// </summary>
    public static int ZhuDongChuanDaoCiShu = -1;
    /// <summary>
    /// 被动传道次数
    /// </summary>
    public static int BeiDongChuanDaoCishu = -1;
    /// <summary>
    /// 上次公会招募的时间
    /// </summary>
    public static long LastRecuritTime = 0;

    /// <summary>
    /// 初始化公会参数
    /// </summary>
    public static void InitZhanMengParam()
    {
        // Once a real value is loaded the config is not read again. If config itself returns -1,
        // it is read again on every Open.
        if (ChuanDaoJiBieCha == -1)
        {
            ChuanDaoJiBieCha = ConfigSystemParam.GetSystemParamIntNumByName("ChuanDaoJiBieCha");

            // The "ChuanDaoCiShu" param is split on commas, and index 0 goes to the BeiDong count
            // while index 1 goes to the ZhuDong count; for "3,5" BeiDongChuanDaoCishu = 3 and
            // ZhuDongChuanDaoCiShu = 5. Fewer than two entries throws IndexOutOfRangeException,
            // and a non-integer entry throws FormatException.
            string[] arr = ConfigSystemParam.GetStringArray("ChuanDaoCiShu", new char[] { ',' });
            ZhuDongChuanDaoCiShu = int.Parse(arr[1]);
            BeiDongChuanDaoCishu = int.Parse(arr[0]);
        }
    }

    #region UI Component
    protected TMButton m_Btn_Break;
    protected TMButton m_Btn_Quit;
    protected TMButton m_Btn_TeamList;
    protected TMButton m_Btn_ApplayList;

    /// <summary>
    /// When this toggle is on, rows are built only for members whose OnlineState is not 0; its
    /// value is read on every rebuild, not just on change.
    /// </summary>
    protected UIToggle OnLineOnlyToggle;



    protected UIToggle m_LvBtn;
    protected UIToggle m_InfoBtn;
    protected UIToggle m_ZhiWuBtn;
    protected UIToggle m_ZhanGongBtn;
    protected UIToggle m_HuZhuBtn;
    protected UIToggle m_YunShiBtn;
    protected UIToggle m_LingHunBtn;
    protected UIToggle m_OnLineStateBtn;
    protected GameObject m_RoleItem;

    protected GameObject m_FightTeamListUI;
    protected GameObject m_FightTeamApplyListUI;

    protected UIGrid m_RolesGrid;
    private GameObject m_ApplyListTiShi;

    private UIScrollView m_ScrollView;

    /// <summary>
    /// Starts at SortType.Default (0). Together with m_InvertSort it is reapplied by RefreshUI
    /// whenever a new member list arrives.
    /// </summary>
    private SortType m_CurSortType;

    /// <summary>
    /// Tells whether the current column runs in reverse; a second click on the same column flips
    /// it.
    /// </summary>
    private bool m_InvertSort;


    protected TMButton m_BtnRefresh;
    protected TMButton m_BtnClear;
    protected TMButton m_Btn_CallUp;

    protected UIToggle m_toggleAutoApply;
    protected GameObject m_NoApplyRequest;
    protected GameObject m_HaveApplyRequest;
    protected GameObject m_ApplyRoleItem;
    protected GameObject m_ApplyUIMask;
    protected UIGrid m_ApplyGrid;

    private UITexture m_ApplyListBlurTex;
    #endregion

    private UIScrollBar m_ScrollBar;

    #region variable

    #region Data Var
    /// <summary>
    /// Rows built by the last RfreshMemberList call; it holds only the rows shown, so with the
    /// online filter on its indices do not match MemberList.
    /// </summary>
    private List<FightTeamManagerItem> ItemList;
    /// <summary>
    /// The list last passed to RfreshMemberList; for the Default and ZhiWu sorts this is the new
    /// list those sorts return, not the caller's list.
    /// </summary>
    private List<BangHuiMemberData> MemberList;
    private BangHuiDetailData ZhanMengDetailData;
    /// <summary>
    /// Filled in by AddZhanMengItem when it builds the row whose RoleID is the player's own;
    /// ShowTipsPart uses it to decide which management options to offer.
    /// </summary>
    private int MyJob = (int)ZhanMengZhiWus.None;
    #region Tips Page Control



    private GameObject[] m_TipsPosition;

    private TMButton[] m_TipsBtn;

    /// <summary>
    /// Role chosen in ShowTipsPart; menu actions and their confirmation callbacks read it later, so
    /// it must stay set until the dialog closes.
    /// </summary>
    private int OtherId;

    #endregion
    /// <summary>
    /// Indexed by the number written into each row's agree and refuse button names. Handled rows
    /// are destroyed but not removed, so the indices stay valid.
    /// </summary>
    private List<FightTeamEventItem> ApplyItemList;

    /// <summary>
    /// Row the menu was opened from; OnMenuClickHandler reads its name, RoleId and data.
    /// </summary>
    private FightTeamManagerItem m_CurFightTeamItem;
    #endregion

    #endregion

    #region 枚举
    /// <summary>
    /// Integer ranks as carried in BHZhiwu. A lower value is a higher rank in the sorts here, so
    /// ascending order puts ShouLing (1) first and LinShiChengYuan (6) last, and None (0) is
    /// handled apart.
    /// </summary>
    public enum ZhanMengZhiWus
    {
        None = 0,
        ShouLing =1,
        FuShouLing=2,
        NeiZhengGuan=3,
        JingYingChengYuan=4,
        NormalChengYuan=5,
        LinShiChengYuan=6,
    }

    /// <summary>
    /// Default is the starting value of m_CurSortType, so the first list shown uses SortByDefault.
    /// </summary>
    public enum SortType
    {
        Default = 0,
        Lv,
        ZhanLi,
        ZhiWu,
        ZhanGong,
        HuZhuTimes,
        YunShi,
        LianJie,
        Online
    }

    /// <summary>
    /// The integer values are the keys of the menu dictionary built in ShowTipsPart and come back
    /// as idx in OnMenuClickHandler. They are implicit, so inserting a member in the middle shifts
    /// every later value.
    /// </summary>
    public enum TipsLookType
    {
        Look = 0,
        ZhuanMengZhu,
        RenFuMengZhu,
        TiChu,
        TanHe,
        Friend,
        JiangMengZhong,
        Chat,
        Team, 
        CopyName,  
        SendFlower,
        None,
    }
    #endregion
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamManager;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// InitZhanMengParam runs first so that ChuanDaoJiBieCha is loaded before AddZhanMengItem calls
    /// CheckCanChuanGong while building rows.
    /// </summary>
    public override void Open()
    {
        InitZhanMengParam();
        m_bIsFullScreenUI = true;
        // An already open window is closed first, which also runs the tip unregistration in Close
        // before the window opens again.
        if (isOpen())
        {
            Close();
        }



        base.Open();
        LoadUIByPath("MU2Prefabs/NewUI/NewFightTeam/FightTeamRolesUI");
        OpenForm();


    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
    }

    /// <summary>
    /// Uses the same BHZhiWu == 1 condition as the registration at the end of InitializeComponent;
    /// the two must match so that the ApplyListTiShiInfo callback is removed whenever it was added.
    /// </summary>
    public override void Close()
    {
        if (Global.Data.roleData.BHZhiWu == 1)
        {
            ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.GuildApply, ApplyListTiShiInfo);
        }
        base.Close();
    }

    /// <summary>
    /// Closes at once if the prefab failed to load. Otherwise it looks up controls by name
    /// (application-list controls only under that panel) and wires clicks. The recruit handler
    /// sends nothing while fewer than RecruitCD seconds have passed; otherwise it builds a chat
    /// line with BHName and BHID embedded, swaps the bracket characters, sends it and only then
    /// stores the send time. The handler needs ZhanMengDetailData to be set. Finally it hides the
    /// application panel, queries the detail and member list for roleData.Faction, and, when
    /// BHZhiWu is 1, registers the tip callback and sets the tip from the queue count.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        m_Btn_Quit = GetTMButton(n_Btn_Quit);
        m_Btn_TeamList = GetTMButton(n_Btn_TeamList);
        m_Btn_ApplayList = GetTMButton(n_Btn_ApplayList);
        OnLineOnlyToggle = GetToggle(n_ShowOnlineTab);
        m_LvBtn = GetToggle(n_LvBtn);
        m_InfoBtn = GetToggle(n_InfoBtn);
        m_ZhiWuBtn = GetToggle(n_ZhiWuBtn);
        m_ZhanGongBtn = GetToggle(n_ZhanGongBtn);
        m_HuZhuBtn = GetToggle(n_HuZhuBtn);
        m_YunShiBtn = GetToggle(n_YunShiBtn);
        m_LingHunBtn = GetToggle(n_LingHunBtn);
        m_OnLineStateBtn = GetToggle(n_OnLineStateBtn);
        m_RoleItem = GetGameObject(n_RoleItem);
        m_FightTeamListUI = GetGameObject(n_FightTeamListUI);
        m_FightTeamApplyListUI = GetGameObject(n_FightTeamApplyListUI);
        m_RolesGrid = GetGrid(n_RolesGrid);
        m_ApplyListTiShi = GetGameObject(n_ApplyListTiShi);
        m_ScrollView = NGUITools.FindInParents<UIScrollView>(m_RolesGrid.gameObject);
        m_Btn_Quit.MouseLeftButtonUp = (GameObject e) =>
        {
            OnSubmitExit();
        };
        m_Btn_TeamList.MouseLeftButtonUp = (GameObject e) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FightTeamListUI, true, false, true, true);
        };
        m_Btn_ApplayList.MouseLeftButtonUp = (GameObject e) =>
        {
            m_FightTeamListUI.SetActive(false);
            DisplayApplyList();
        };


        EventDelegate.Add(OnLineOnlyToggle.onChange, OnOnlyOnlineToggleChange);
        UIEventListener.Get(m_LvBtn.gameObject).onClick = (GameObject e) =>
        {
            OnSortByLvChange();
        };
        UIEventListener.Get(m_InfoBtn.gameObject).onClick = (GameObject e) =>
        {

            OnSortByZhanLi();
        };
        UIEventListener.Get(m_ZhiWuBtn.gameObject).onClick = (GameObject e) =>
        {

            OnSortByZhiWu();
        };
        UIEventListener.Get(m_ZhanGongBtn.gameObject).onClick = (GameObject e) =>
        {

            OnSortByZhanGong();
        };
        UIEventListener.Get(m_HuZhuBtn.gameObject).onClick = (GameObject e) =>
        {

            OnSortByHuZhu();
        };
        UIEventListener.Get(m_YunShiBtn.gameObject).onClick = (GameObject e) =>
        {

            OnSortByYunShi();
        };
        UIEventListener.Get(m_LingHunBtn.gameObject).onClick = (GameObject e) =>
        {

            OnSortByLianJie();
        };
        UIEventListener.Get(m_OnLineStateBtn.gameObject).onClick = (GameObject e) =>
        {

            OnSortByLvOnline();
        };

        #region 申请名单

        m_BtnRefresh = GetTMButton(n_BtnRefresh, m_FightTeamApplyListUI);
        m_BtnClear = GetTMButton(n_BtnClear, m_FightTeamApplyListUI);
        m_Btn_CallUp = GetTMButton(n_Btn_CallUp, m_FightTeamApplyListUI);
        m_toggleAutoApply = GetToggle(n_toggleAutoApply, m_FightTeamApplyListUI);
        m_NoApplyRequest = GetGameObject(n_NoApplyRequest, m_FightTeamApplyListUI);
        m_HaveApplyRequest = GetGameObject(n_HaveApplyRequest, m_FightTeamApplyListUI);
        m_ApplyRoleItem = GetGameObject(n_ApplyRoleItem, m_FightTeamApplyListUI);
        m_ApplyUIMask = GetGameObject(n_ApplyUIMask, m_FightTeamApplyListUI);
        m_ApplyGrid = GetGrid(n_ApplyGrid, m_FightTeamApplyListUI);

        m_BtnRefresh.MouseLeftButtonUp = (GameObject e) =>
        {
            DisplayApplyList();
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        };
        m_BtnClear.MouseLeftButtonUp = (GameObject e) =>
        {
            OnRefuseAll();
        };
        m_Btn_CallUp.MouseLeftButtonUp = (GameObject e) =>
        {
            long curTimeLong = Global.GetCorrectLocalTime() / 1000;
            long lastTimeSpan = curTimeLong - LastRecuritTime;

            if (lastTimeSpan < RecruitCD)
            {
                Super.HintMainText(TMLocalization.Get("STR_QINGSHAOHOUZAIFASONG5925"));
            }
            else
            {
                if (ZhanMengDetailData != null)
                {
                    //拼接公会召集内容
                    string recuritStr = TMTools.GetString("<font color=#52c5e1>【", ZhanMengDetailData.BHName, "】</font>", TMLocalization.Get("STR_ZHANMENGZHAOSHOUCHENGYUAN5926"), "｛", "CallFightTeam_", ZhanMengDetailData.BHID, "_", ZhanMengDetailData.BHName, "_End", "｝", TMLocalization.Get("STR_LIJISHENQING5927"), "｛-｝");
                    if (Context.IsMultiLanguage)
                    {
                        recuritStr = TMTools.GetString("<font color=#52c5e1>【", ZhanMengDetailData.BHName, "】</font>", "~STR+ZHANMENGZHAOSHOUCHENGYUAN5926~", "｛", "CallFightTeam_", ZhanMengDetailData.BHID, "_", ZhanMengDetailData.BHName, "_End", "｝", "~STR+LIJISHENQING5927~", "｛-｝");
                    }
                    recuritStr = Global.ReplaceFilterFileds(recuritStr);
                    recuritStr = Global.StringReplaceAll(recuritStr, "【", "『");
                    recuritStr = Global.StringReplaceAll(recuritStr, "】", "』");
                    GameInstance.Game.SpriteSendChat(2, Global.FormatRoleName(Global.Data.roleData), "", recuritStr, ChatType.TextOrSymbol, ChatMsgState.CHATMSGSTATE_FULL, "");
                    Super.HintMainText(TMLocalization.Get("STR_FABUZHAOMUCHENGGONG5928"));
                    LastRecuritTime = curTimeLong;
                }
            }
        };
        if (m_toggleAutoApply != null)
        {
            EventDelegate.Add(m_toggleAutoApply.onChange, OnAutoApplyChange);
        }
        UIEventListener.Get(m_ApplyUIMask).onClick = (GameObject e) =>
        {
            CloseApplyList();
        };
        // 申请名单在首领打开(DisplayApplyList)前是收起的: 它的审核开关在那之前不改审核方式
        m_FightTeamApplyListUI.SetActive(false);

        #endregion

        GameInstance.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
        GameInstance.Game.SpriteGetBangHuiMemberDataList(Global.Data.roleData.Faction, SerchType.Serch_NULL);

        if (Global.Data.roleData.BHZhiWu == 1)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.GuildApply, ApplyListTiShiInfo);
            ActivityTipManager.SetActivityTipItemActive(15002, Super.GData.BangHuiUIItemQueue != null && Super.GData.BangHuiUIItemQueue.Count > 0);
        }
    }
    /// <summary>
    /// Layout overrides applied on top of the prefab; the three top buttons become 190 wide and
    /// their parent grid's cellWidth is set to the same 190, so the buttons stay evenly spaced
    /// after Reposition.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        
        m_FightTeamApplyListUI.transform.Find("bg/Bak").GetComponent<UISprite>().height = 540;

        m_Btn_CallUp.pixelSnap = false;
        m_Btn_CallUp.target.width = 240;
        m_Btn_CallUp.transform.localPosition = new Vector3(-130f, -235f, 0f);
        m_BtnRefresh.transform.localPosition = new Vector3(252f, -235f, 0f);
        m_BtnClear.transform.localPosition = new Vector3(155f, -235f, 0f);
        m_Btn_Quit.pixelSnap = false;
        m_Btn_Quit.target.width = 190;
        m_Btn_TeamList.pixelSnap = false;
        m_Btn_TeamList.target.width = 190;
        m_Btn_ApplayList.pixelSnap = false;
        m_Btn_ApplayList.target.width = 190;

        m_Btn_ApplayList.transform.parent.GetComponent<UIGrid>().cellWidth = 190;
    }

    /// <summary>
    /// Called by ActivityTipManager while it is registered; it mirrors the tip's IsActive onto the
    /// ApplyListTiShi marker, and the null check covers a prefab without that node.
    /// </summary>
    void ApplyListTiShiInfo(int type, ActivityTipItem args)
    {
        if (null != m_ApplyListTiShi)
        {
            m_ApplyListTiShi.SetActive(args.IsActive);
        }
    }

    #region 选择排序
    /// <summary>
    /// Rebuilds from MemberList in its current order without sorting again; toggle on gives
    /// isDisplayAll false, which drops offline rows.
    /// </summary>
    private void OnOnlyOnlineToggleChange()
    {
        RfreshMemberList(MemberList, !OnLineOnlyToggle.value);
    }
    /// <summary>
    /// Each column handler follows one pattern: a click on a column other than the current one
    /// starts in normal order, and a click on the current column flips m_InvertSort.
    /// optionCanBeNone = false stops the toggle group from ending with no column chosen.
    /// </summary>
    private void OnSortByLvChange()
    {
        UISprite arrow = m_LvBtn.transform.FindChild("arrow").GetComponent<UISprite>();
        m_LvBtn.optionCanBeNone = false;
        if (m_LvBtn.value)
        {
            bool invertSort = false;
            if (m_CurSortType != SortType.Lv)
            {
                invertSort = false;
            }
            else
            {
                invertSort = !m_InvertSort;
            }
            SetSortType(MemberList, SortType.Lv, invertSort);
            // Down_02 marks normal order (highest level first for Lv), and Up_02 marks reversed
            // order.
            arrow.spriteName = invertSort ? "Up_02" : "Down_02";
        }
    }
    /// <summary>
    /// Unlike the other handlers, the arrow is set before the value check too, so a toggle that
    /// turns off shows Up_02.
    /// </summary>
    private void OnSortByZhanLi()
    {
        UISprite arrow = m_InfoBtn.transform.FindChild("arrow").GetComponent<UISprite>();
        arrow.spriteName = m_InfoBtn.value ? "Down_02" : "Up_02";
        m_InfoBtn.optionCanBeNone = false;
        if (m_InfoBtn.value)
        {
            bool invertSort = false;
            if (m_CurSortType != SortType.ZhanLi)
            {
                invertSort = false;
            }
            else
            {
                invertSort = !m_InvertSort;
            }
            // Normal order sorts by BangHuiMemberCombatForce, highest first.
            SetSortType(MemberList, SortType.ZhanLi, invertSort);
            arrow.spriteName = invertSort ? "Up_02" : "Down_02";
        }
    }
    private void OnSortByZhiWu()
    {
        UISprite arrow = m_ZhiWuBtn.transform.FindChild("arrow").GetComponent<UISprite>();
        m_ZhiWuBtn.optionCanBeNone = false;
        if (m_ZhiWuBtn.value)
        {
            bool invertSort = false;
            if (m_CurSortType != SortType.ZhiWu)
            {
                invertSort = false;
            }
            else
            {
                invertSort = !m_InvertSort;
            }
            // Normal order lists rank holders from ShouLing downward and then members without a
            // rank; reversed order puts members without a rank first.
            SetSortType(MemberList, SortType.ZhiWu, invertSort);
            arrow.spriteName = invertSort ? "Up_02" : "Down_02";
        }
    }
    private void OnSortByZhanGong()
    {
        UISprite arrow = m_ZhanGongBtn.transform.FindChild("arrow").GetComponent<UISprite>();
        m_ZhanGongBtn.optionCanBeNone = false;
        if (m_ZhanGongBtn.value)
        {
            bool invertSort = false;
            if (m_CurSortType != SortType.ZhanGong)
            {
                invertSort = false;
            }
            else
            {
                invertSort = !m_InvertSort;
            }
            // Sorts by BangGong, highest first in normal order.
            SetSortType(MemberList, SortType.ZhanGong, invertSort);
            arrow.spriteName = invertSort ? "Up_02" : "Down_02";
        }
    }
    private void OnSortByHuZhu()
    {
        UISprite arrow = m_HuZhuBtn.transform.FindChild("arrow").GetComponent<UISprite>();
        m_HuZhuBtn.optionCanBeNone = false;
        if (m_HuZhuBtn.value)
        {
            bool invertSort = false;
            if (m_CurSortType != SortType.HuZhuTimes)
            {
                invertSort = false;
            }
            else
            {
                invertSort = !m_InvertSort;
            }
            SetSortType(MemberList, SortType.HuZhuTimes, invertSort);
            arrow.spriteName = invertSort ? "Up_02" : "Down_02";
        }
    }
    private void OnSortByYunShi()
    {
        UISprite arrow = m_YunShiBtn.transform.FindChild("arrow").GetComponent<UISprite>();
        m_YunShiBtn.optionCanBeNone = false;
        if (m_YunShiBtn.value)
        {
            bool invertSort = false;
            if (m_CurSortType != SortType.YunShi)
            {
                invertSort = false;
            }
            else
            {
                invertSort = !m_InvertSort;
            }
            SetSortType(MemberList, SortType.YunShi, invertSort);
            arrow.spriteName = invertSort ? "Up_02" : "Down_02";
        }
    }
    private void OnSortByLianJie()
    {
        UISprite arrow = m_LingHunBtn.transform.FindChild("arrow").GetComponent<UISprite>();
        m_LingHunBtn.optionCanBeNone = false;
        if (m_LingHunBtn.value)
        {
            bool invertSort = false;
            if (m_CurSortType != SortType.LianJie)
            {
                invertSort = false;
            }
            else
            {
                invertSort = !m_InvertSort;
            }
            SetSortType(MemberList, SortType.LianJie, invertSort);
            arrow.spriteName = invertSort ? "Up_02" : "Down_02";
        }
    }
    private void OnSortByLvOnline()
    {
        UISprite arrow = m_OnLineStateBtn.transform.FindChild("arrow").GetComponent<UISprite>();
        m_OnLineStateBtn.optionCanBeNone = false;
        if (m_OnLineStateBtn.value)
        {
            bool invertSort = false;
            if (m_CurSortType != SortType.Online)
            {
                invertSort = false;
            }
            else
            {
                invertSort = !m_InvertSort;
            }
            // Normal order puts online members (OnlineState 1) before offline ones.
            SetSortType(MemberList, SortType.Online, invertSort);
            arrow.spriteName = invertSort ? "Up_02" : "Down_02";
        }

    }
    #endregion

    /// <summary>
    /// Toggle on sends 0 and toggle off sends 1, the same 0 = automatic, 1 = manual mapping read in
    /// RefreshZhanMengInfo. It needs ZhanMengDetailData to be set, since BHID is read from it.
    /// </summary>
    private void OnAutoApplyChange()
    {
        int verifyType = m_toggleAutoApply.value ? 0 : 1;
        GameInstance.Game.SpriteUpdateBHVerify(ZhanMengDetailData.BHID, verifyType);
    }
    #region Leave ZhanMeng

    /// <summary>
    /// Refuses inside the lost city. A leader may only dissolve when TotalNum &lt;= 1, for example
    /// when only the leader remains; with TotalNum 5 the leader just gets a hint. Any other member
    /// gets a quit confirmation. Both confirmations send the same quit request for
    /// roleData.Faction.
    /// </summary>
    private void OnSubmitExit()
    {
        if (LostCityInfoUILogic.InLostCity())
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAIMISHIZHICHENG5929"));
        }
        else
        {
            if (Global.IsBangHuiLeader(Global.Data.roleData, ZhanMengDetailData))
            {
                if (ZhanMengDetailData.TotalNum <= 1)
                {
                    string msg = string.Format(TMLocalization.Get("STR_NINQUERENYAOJIESAN5931"), ZhanMengDetailData.BHName);
                    DalbeNo.MessageBox(msg, (GameObject sv) =>
                    {
                        // Before quitting, the dissolve path switches off a tip item and empties
                        // the red-packet list stored under key 2 if that key exists.
                        ActivityTipManager.SetActivityTipItemActive(302, false);    // 公会解散，清除红包红点
                        if (RedBagUILogic.RedPacketDic != null && RedBagUILogic.RedPacketDic.RedPacketsList != null && RedBagUILogic.RedPacketDic.RedPacketsList.ContainsKey(2))
                        {
                            RedBagUILogic.RedPacketDic.RedPacketsList[2].Clear();
                        }
                        
                        GameInstance.Game.SpriteQuitFromBangHui(Global.Data.roleData.Faction);
                    });
                }
                else
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHISHENGMENGZHURENSHI5930"));
                }
            }
            else
            {
                string msg = string.Format(TMLocalization.Get("STR_NINQUERENYAOTUICHU2563"), ZhanMengDetailData.BHName); ;
                DalbeNo.MessageBox(msg, (GameObject sv) =>
                 {
                     GameInstance.Game.SpriteQuitFromBangHui(Global.Data.roleData.Faction);
                 });
            }
        }
    }


    #endregion

    #region Get ui atrr
    /// <summary>
    /// None and any value outside 1–6 fall back to the LinShiChengYuan text; for example
    /// (ZhanMengZhiWus)0 shows that text.
    /// </summary>
    private string GetZhanMengJobName(ZhanMengZhiWus BHZhiwu)
    {
        if (BHZhiwu == ZhanMengZhiWus.ShouLing) return TMLocalization.Get("STR_MENGZHU3233");
        if (BHZhiwu == ZhanMengZhiWus.FuShouLing) return TMLocalization.Get("STR_FUMENGZHU3232");
        if (BHZhiwu == ZhanMengZhiWus.NeiZhengGuan) return TMLocalization.Get("STR_NEIZHENGGUAN5932");
        if (BHZhiwu == ZhanMengZhiWus.JingYingChengYuan) return TMLocalization.Get("STR_JINGYINGCHENGYUAN5933");
        if (BHZhiwu == ZhanMengZhiWus.NormalChengYuan) return TMLocalization.Get("STR_ZHENGSHICHENGYUAN5934");
        if (BHZhiwu == ZhanMengZhiWus.LinShiChengYuan) return TMLocalization.Get("STR_LINSHICHENGYUAN5935");
        return TMLocalization.Get("STR_LINSHICHENGYUAN5935");
    }
    /// <summary>
    /// Only the top three ranks have an icon. The empty string returned for the rest tells
    /// AddZhanMengItem to move the job label instead.
    /// </summary>
    private string GetZhanMengJobSpriteName(ZhanMengZhiWus BHZhiwu)
    {
        if (BHZhiwu == ZhanMengZhiWus.ShouLing) return "ZhanMeng_MengZhu";
        if (BHZhiwu == ZhanMengZhiWus.FuShouLing) return "ZhanMeng_FuMengZhu";
        if (BHZhiwu == ZhanMengZhiWus.NeiZhengGuan) return "ZhanMeng_NeiZhengGuan";
        if (BHZhiwu == ZhanMengZhiWus.JingYingChengYuan) return string.Empty;
        if (BHZhiwu == ZhanMengZhiWus.NormalChengYuan) return string.Empty;
        if (BHZhiwu == ZhanMengZhiWus.LinShiChengYuan) return string.Empty;
        return string.Empty;
    }

    #endregion

    #region Refresh UI

    /// <summary>
    /// Reapplies the stored column and direction to a new list, so a refresh from the server does
    /// not reset the user's chosen order.
    /// </summary>
    public void RefreshUI(List<BangHuiMemberData> memberList)
    {
        SetSortType(memberList, m_CurSortType, m_InvertSort);

    }

    /// <summary>
    /// A null or empty list returns early, which leaves the old rows, ItemList and MemberList in
    /// place. Otherwise every row is destroyed and rebuilt.
    /// </summary>
    private void RfreshMemberList(List<BangHuiMemberData> memberList, bool isDisplayAll = true)
    {
        if (memberList == null || memberList.Count == 0) return;
        // The scroll position is reset both before clearing and after Reposition, so the view
        // starts at the top of the new content.
        m_ScrollView.ResetPosition();
        TMTools.ClearAllChild(m_RolesGrid.transform);
        MemberList = memberList;
        ItemList = new List<FightTeamManagerItem>();

        for (int i = 0; i < memberList.Count; i++)
        {
            if (isDisplayAll == false)  //仅显示在线玩家
            {
                // Offline means OnlineState 0 here; any other value counts as online for this
                // filter.
                if (memberList[i].OnlineState == 0) continue;
            }
            FightTeamManagerItem item = AddZhanMengItem(memberList[i]);

            ItemList.Add(item);

        }
        m_RolesGrid.Reposition();

        #region 缩放显示模式

        m_ScrollView.ResetPosition();
        // Children are read after Reposition, so index i follows the grid's on-screen order and is
        // handed to each row's TweenScale.
        List<Transform> item1 = m_RolesGrid.GetChildList();
        for (int i = 0; i < item1.Count; i++)
        {
            TweenScale itemBgTween = item1[i].GetComponentInChildren<TweenScale>();
            itemBgTween.itemIndex = i;
            itemBgTween.PlayForward();
        }

        #endregion
    }

    /// <summary>
    /// 个公会用的 Item
    /// </summary>
    private FightTeamManagerItem AddZhanMengItem(BangHuiMemberData data)
    {
        // The clone is activated explicitly because it takes on the active state of the m_RoleItem
        // template.
        GameObject obj = NGUITools.AddChild(m_RolesGrid.gameObject, m_RoleItem);
        obj.SetActive(true);

        FightTeamManagerItem item = obj.GetComponent<FightTeamManagerItem>();
        if (item == null) return null;

        item.Lbl_PlayerName.text = data.RoleName;
        item.Lbl_PlayerZhanLi.text = data.BangHuiMemberCombatForce.ToString();
        item.Lbl_PlayerLevel.text = Global.SetLevel(data.Level);
        // MyJob is set only as a side effect of building the player's own row, so it is valid only
        // after that row exists.
        if (data.RoleID == Global.Data.roleData.RoleID)
        {
            MyJob = data.BHZhiwu;
        }
        item.Lbl_Job.text = GetZhanMengJobName((ZhanMengZhiWus)data.BHZhiwu);
        // The job label sits at y -9 when a rank icon is shown and moves to y -2 when there is
        // none; for example JingYingChengYuan gets no sprite, so its label moves to -2.
        item.Lbl_Job.transform.localPosition = new Vector3(-3, -9, 0);
        if (item.lblJobSprite != null)
        {
            item.lblJobSprite.spriteName = GetZhanMengJobSpriteName((ZhanMengZhiWus)data.BHZhiwu);
            if (string.IsNullOrEmpty(item.lblJobSprite.spriteName))
                item.Lbl_Job.transform.localPosition = new Vector3(-3, -2, 0);
            else
                item.lblJobSprite.MakePixelPerfect();
        }
        item.data = data;
        item.isOnline = (data.OnlineState == 1);
        item.Job = data.BHZhiwu;
        item.RoleId = data.RoleID;

        item.SetVipLabel(data.VIPExp);
        item.SetLastOnlineLabel(data.LogOffTime);

        item.IsMe.SetActive(Global.Data.RoleID == data.RoleID);
        // ZhanMengDetailData is dereferenced here and in the checks below, so RefreshZhanMengInfo
        // must have stored it before any member rows are built.
        ZhanMengJiBieVO zhanmengVO = ConfigVO<ZhanMengJiBieVO>.Instance.GetData(ZhanMengDetailData.QiLevel);//获取战盟等级

        ///公会头像
        SetHeadIconTex(item.IconImg.gameObject, Global.CalcOriginalOccupationID(data.Occupation), data.openid, data.headIconURL, 80, 80, 5, true, true);
        item.occImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(data.Occupation, data.ZhuanZhiLv));

        //显示公会贡献
        item.Lbl_ZhanGong.text = data.TotalBangGong + string.Empty;

        // When no YunShi config row exists, the label keeps the template's text.
        GeRenYunShiVO yunShiVO = ConfigVO<GeRenYunShiVO>.Instance.GetData(data.YunShi);
        if (yunShiVO != null)
        {
            // Wraps the name in NGUI colour tags, "[colour]name[-]", with the colour taken from
            // the quality of that YunShi row.
            item.Lbl_YunShi.text = "[" + GoodsManager.GetGoodsQualityColor(yunShiVO.PinZhi) + "]" + yunShiVO.Name + "[-]";
        }

        //显示连接信息
        if (ZhanMengJiBieVO.HaveZhanMengQuanXian(ZhanMengDetailData.QiLevel, 2))  //是否开放联结
        {
            // The player's own row shows today's count: the two role params are summed and then
            // capped by ChuanDaoAwardTimes; with 3 and 4 and a cap of 5 the label shows 5 of 5.
            if (Global.Data.RoleID == data.RoleID)
            {
                item.IsMe.SetActive(true);
                item.Lbl_LianJie.gameObject.SetActive(true);

                int beidongVal = Global.GetRoleCommonUseParamsValue(49);
                int zhudongVal = Global.GetRoleCommonUseParamsValue(48);
                int totalVal = beidongVal + zhudongVal;
                int val = ConfigSystemParam.GetSystemParamIntNumByName("ChuanDaoAwardTimes");
                totalVal = Mathf.Min(totalVal, val);

                item.Lbl_LianJie.spacingY = 8;
                item.Lbl_LianJie.text = string.Format(TMLocalization.Get("STR_JINRISHOUYICISHU5936"), totalVal, val);
            }
            else
            {
                item.Lbl_LianJie.gameObject.SetActive(false); ;
                item.IsMe.SetActive(false);

                //联结条件判断
                bool canChuangong = CheckCanChuanGong(data);
                item.ChuanGong.gameObject.SetActive(canChuangong);
                if (canChuangong)
                    item.ChuanGong.gameObject.name = "ChuangGongBtn";
            }
            // ProcessHuZhu runs only for online members, and only when the feature is open for
            // this BangHui level.
            if (item.isOnline)
            {
                item.ProcessHuZhu();
            }
        }
        else
        {
            // When the feature is not open for this level, the button is hidden and the label
            // shows the level at which it opens.
            item.ChuanGong.gameObject.SetActive(false); ;
            int level = ZhanMengJiBieVO.GetOpenLevel(2);
            item.Lbl_LianJie.text = string.Format(TMLocalization.Get("STR_ZHANMENGJIHOUKAIQI5937"), level);
        }

        // The last gate: even after passing the level check, an offline member or the player's own
        // row has the button hidden.
        if (item.ChuanGong.gameObject.activeSelf)
            item.ChuanGong.gameObject.SetActive(item.isOnline && Global.Data.RoleID != data.RoleID);

        // The event argument's ID is passed on as the other member's job (OtherJob) in
        // ShowTipsPart, while the RoleId is taken from the row itself.
        item.DPSelectedItem = (s, e) =>
        {
            ShowTipsPart(s as FightTeamManagerItem, item.RoleId, e.ID, item.Lbl_PlayerName.text);
        };
        return item;
    }

    /// <summary>
    /// Returns 0 until RefreshZhanMengInfo has stored the detail.
    /// </summary>
    public int GetZhanMengLv()
    {
        if (ZhanMengDetailData == null)
        {
            return 0;
        }

        return ZhanMengDetailData.QiLevel;
    }

    /// <summary>
    /// Only ZhanMengLingDi and Normal scenes can pass; any other scene returns false, with a hint
    /// if showMsg is set. In those scenes, while this window is open, the BangHui level must grant
    /// permission 2. Then the level gap must be at least ChuanDaoJiBieCha: with levels 120 and 100
    /// and a threshold of 20, the gap is 20 and the check passes, while a gap of 19 fails. If
    /// InitZhanMengParam has not run, the threshold is -1 and every gap passes.
    /// </summary>
    public static bool CheckCanChuanGong(BangHuiMemberData data, bool showMsg = false)
    {
        var mapClass = Global.GetMapSceneUIClass(-1);
        switch (mapClass)
        {
            case SceneUIClasses.ZhanMengLingDi:
            case SceneUIClasses.Normal:
                if (FightTeamManagerLogic.Instance != null &&
                    FightTeamManagerLogic.Instance.isOpen())
                {
                    var level = FightTeamManagerLogic.Instance.GetZhanMengLv();
                    var inOpen = ZhanMengJiBieVO.HaveZhanMengQuanXian(level, 2);
                    if (inOpen == false)
                    {
                        if (showMsg)
                        {
                            Super.HintMainText(
                                string.Format(TMLocalization.Get("STR_ZHANMENGDENGJIXUYAO5939"), 2));
                        }

                        return false;
                    }
                }

                if (Mathf.Abs(Global.Data.roleData.Level - data.Level) >= FightTeamManagerLogic.ChuanDaoJiBieCha)
                {
                    return true;
                }

                return false;
        }

        if (showMsg)
        {

            Super.HintMainText(TMLocalization.Get("STR_GAIDITUWUFAJIN5938"));
        }

        return false;
    }

    private void SetSortType(List<BangHuiMemberData> memberList, SortType sortType,
                             bool invertSort = false)
    {
        // The column and direction are stored before the null check, so a later RefreshUI still
        // uses them even when this call had no list.
        m_CurSortType = sortType;
        m_InvertSort = invertSort;
        if (memberList == null) return;
        //移除为空的
        for (int i = 0; i < memberList.Count; i++)
        {
            // Nulls are removed in place from the caller's list, and i-- re-checks the shifted
            // element: with [A, null, null, B], both nulls are removed at index 1 and B is checked
            // next.
            if (memberList[i] == null)
            {
                memberList.RemoveAt(i);
                i--;
            }
        }

        switch (sortType)
        {

            // 默认
            case SortType.Default:
                memberList = SortByDefault(memberList);
                break;

            case SortType.Lv:
                memberList = SortByLv(memberList, invertSort);
                break;

            case SortType.ZhanLi:
                memberList = SortByZhanLi(memberList, invertSort);
                break;

            case SortType.ZhiWu:
                memberList = SortByZhiWu(memberList, invertSort);
                break;

            case SortType.ZhanGong:
                memberList = SortByZhanGong(memberList, invertSort);
                break;

            case SortType.HuZhuTimes:
                memberList = SortByHuZhuTimes(memberList, invertSort);
                break;

            case SortType.YunShi:
                memberList = SortByYunShi(memberList, invertSort);
                break;

            case SortType.LianJie:
                memberList = SortByLianJie(memberList, invertSort);
                break;
            case SortType.Online:
                memberList = SortByOnLine(memberList, invertSort);
                break;
        }
        // Rebuilds with the current online filter; for Default and ZhiWu the list passed on is a
        // new one, which RfreshMemberList then keeps as MemberList.
        RfreshMemberList(memberList, !OnLineOnlyToggle.value);
    }

    /// <summary>
    /// 默认排序方法
    /// </summary>
    private List<BangHuiMemberData> SortByDefault(List<BangHuiMemberData> memberList)
    {
        // Members fall into three buckets: online with a rank, online without a rank (BHZhiwu 0),
        // and offline (OnlineState other than 1). The buckets are joined in that order, and this
        // sort has no reversed form.
        List<BangHuiMemberData> offLineList = new List<BangHuiMemberData>();
        List<BangHuiMemberData> onLineHaveZhiWuList = new List<BangHuiMemberData>();
        List<BangHuiMemberData> onLineNotZhiWuList = new List<BangHuiMemberData>();

        List<BangHuiMemberData> returnList = new List<BangHuiMemberData>();

        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].OnlineState == 1)
            {
                //有职务
                if (memberList[i].BHZhiwu != (int)ZhanMengZhiWus.None)
                {
                    onLineHaveZhiWuList.Add(memberList[i]);

                }
                else
                {
                    onLineNotZhiWuList.Add(memberList[i]);
                }
            }
            else
            {
                offLineList.Add(memberList[i]);
            }
        }

        //有职务列表排序
        onLineHaveZhiWuList.Sort((a, b) =>
        {
            // Ranked members are listed by rank value upward, so ShouLing (1) comes before
            // FuShouLing (2).
            return a.BHZhiwu - b.BHZhiwu;
        });
        //无职务
        onLineNotZhiWuList.Sort((a, b) =>
        {
            // Members without a rank are listed by level, highest first.
            return b.Level - a.Level;
        });

        //不在线
        offLineList.Sort((a, b) =>
        {
            // Offline members are ordered by LogOffTime ascending, so the smallest stored logoff
            // time comes first.
            return a.LogOffTime.CompareTo(b.LogOffTime);
        });
        returnList.AddRange(onLineHaveZhiWuList);
        returnList.AddRange(onLineNotZhiWuList);
        returnList.AddRange(offLineList);
        return returnList;
    }

    private List<BangHuiMemberData> SortByLv(List<BangHuiMemberData> memberList, bool invertSort)
    {
        // List.Sort is unstable, so members with equal levels may swap places between rebuilds.
        memberList.Sort((a, b) =>
        {
            if (!invertSort)
            {
                return b.Level - a.Level;

            }
            else
            {
                return a.Level - b.Level;

            }
        });
        return memberList;
    }

    private List<BangHuiMemberData> SortByZhanLi(List<BangHuiMemberData> memberList, bool invertSort)
    {
        memberList.Sort((a, b) =>
        {
            if (!invertSort)
            {
                return b.BangHuiMemberCombatForce - a.BangHuiMemberCombatForce;
            }
            else
            {
                return a.BangHuiMemberCombatForce - b.BangHuiMemberCombatForce;
            }
        });
        return memberList;
    }

    private List<BangHuiMemberData> SortByZhiWu(List<BangHuiMemberData> memberList, bool invertSort)
    {
        // Members with BHZhiwu None go to one bucket and all ranked members to the other. Only the
        // ranked bucket is sorted, and the two buckets are joined in an order that depends on
        // invertSort.
        List<BangHuiMemberData> hasZhiWuList = new List<BangHuiMemberData>();
        List<BangHuiMemberData> notZhiWuList = new List<BangHuiMemberData>();
        List<BangHuiMemberData> returnList = new List<BangHuiMemberData>();

        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].BHZhiwu == (int)ZhanMengZhiWus.None)
            {
                notZhiWuList.Add(memberList[i]);
            }
            else
            {
                hasZhiWuList.Add(memberList[i]);
            }
        }
        hasZhiWuList.Sort((a, b) =>
        {
            if (!invertSort)
            {
                return a.BHZhiwu - b.BHZhiwu;

            }
            else
            {
                return b.BHZhiwu - a.BHZhiwu;

            }
        });
        // Reversed: unranked first, then ranks from lowest to highest (6 down to 1). Normal: ranks
        // from ShouLing down, then unranked members in their incoming order.
        if (invertSort)
        {
            returnList.AddRange(notZhiWuList);
            returnList.AddRange(hasZhiWuList);

        }
        else
        {
            returnList.AddRange(hasZhiWuList);
            returnList.AddRange(notZhiWuList);
        }
        return returnList;
    }

    private List<BangHuiMemberData> SortByZhanGong(List<BangHuiMemberData> memberList, bool invertSort)
    {
        memberList.Sort((a, b) =>
        {
            if (!invertSort)
            {
                return b.BangGong - a.BangGong;
            }
            else
            {
                return a.BangGong - b.BangGong;
            }
        });
        return memberList;
    }

    /// <summary>
    /// 根据护驻次数排序
    /// </summary>
    private List<BangHuiMemberData> SortByHuZhuTimes(List<BangHuiMemberData> memberList, bool invertSort)
    {
        memberList.Sort((a, b) =>
        {
            if (!invertSort)
            {
                return 0;
            }
            else
            {
                return 0;
            }
        });
        return memberList;
    }

    private List<BangHuiMemberData> SortByYunShi(List<BangHuiMemberData> memberList, bool invertSort)
    {
        memberList.Sort((a, b) =>
        {
            if (!invertSort)
            {
                return 0;
            }
            else
            {
                return 0;
            }
        });
        return memberList;
    }

    private List<BangHuiMemberData> SortByLianJie(List<BangHuiMemberData> memberList, bool invertSort)
    {
        memberList.Sort((a, b) =>
        {
            if (!invertSort)
            {
                return 0;
            }
            else
            {
                return 0;
            }
        });
        return memberList;
    }

    private List<BangHuiMemberData> SortByOnLine(List<BangHuiMemberData> memberList, bool invertSort)
    {
        // OnlineState 1 sorts before 0 in normal order because the comparison is b minus a.
        memberList.Sort((a, b) =>
        {
            if (!invertSort)
            {
                return b.OnlineState - a.OnlineState;
            }
            else
            {
                return a.OnlineState - b.OnlineState;
            }
        });
        return memberList;
    }

    #region 刷新公会Info
    public void RefreshZhanMengInfo(BangHuiDetailData data)
    {
        ZhanMengDetailData = data;
        // IsVerify 0 turns the automatic-approval toggle on; any other value turns it off.
        m_toggleAutoApply.value = data.IsVerify == 0;   //0:自动通过审核，1;手动通过审核

        // The application-list button is shown to the leader here and also to a FuShouLing below;
        // every other rank has it hidden.
        if (Global.IsBangHuiLeader(Global.Data.roleData, ZhanMengDetailData))
        {
            m_Btn_ApplayList.gameObject.SetActive(true);

        }
        else
        {
            m_Btn_ApplayList.gameObject.SetActive(false);
        }
        m_Btn_Quit.Label.text = TMLocalization.Get("STR_TUICHUZHANMENG792");

        if (Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, ZhanMengDetailData) == (int)ZhanMengZhiWus.FuShouLing)
        {
            m_Btn_ApplayList.gameObject.SetActive(true);
        }

        // Repositioning the parent grid closes the gap left when the application button is hidden.
        m_Btn_ApplayList.transform.parent.GetComponent<UIGrid>().Reposition();
    }

    #endregion

    #region 替换menu
    /// <summary>
    /// The current row is stored before the checks, but no menu opens for the player's own row or
    /// before the detail has loaded. The options depend on rank: ShouLing viewing a FuShouLing may
    /// transfer leadership, demote or kick; ShouLing viewing anyone else may kick, and may appoint
    /// a FuShouLing if a slot is free. A FuShouLing may kick a member with rank None or a value of
    /// 2 or more; for example JingYingChengYuan (4) can be kicked and ShouLing (1) cannot. Each
    /// branch adds different keys, so the dictionary never gets a duplicate.
    /// </summary>
    private void ShowTipsPart(FightTeamManagerItem item, int RoleID, int OtherJob, string OtherName)
    {

        if (item != null && isOpen())
        {
            m_CurFightTeamItem = item;
            if (RoleID == Global.Data.roleData.RoleID)
                return;
            if (ZhanMengDetailData == null)
                return;
            OtherId = RoleID;
            Dictionary<int, string> choice = new Dictionary<int, string>();
            choice.Add((int)TipsLookType.Look, TMLocalization.Get("STR_CHAKANXINXI3057"));
            choice.Add((int)TipsLookType.Chat, TMLocalization.Get("STR_YAOQINGLIAOTIAN5940"));
            choice.Add((int)TipsLookType.Team, TMLocalization.Get("STR_ZUDUIYAOQING5941"));
            choice.Add((int)TipsLookType.CopyName, TMLocalization.Get("STR_FUZHIMINGCHENG1499"));
            if (MyJob == (int)ZhanMengZhiWus.ShouLing && OtherJob == (int)ZhanMengZhiWus.FuShouLing)
            {
                choice.Add((int)TipsLookType.ZhuanMengZhu, TMLocalization.Get("STR_ZHUANRANGMENGZHU5942"));
                choice.Add((int)TipsLookType.JiangMengZhong, TMLocalization.Get("STR_JIANGWEIMENGZHONG5943"));
                choice.Add((int)TipsLookType.TiChu, TMLocalization.Get("STR_TICHUZHANMENG2979"));
            }
            else if (MyJob == (int)ZhanMengZhiWus.ShouLing && OtherJob != (int)ZhanMengZhiWus.FuShouLing)
            {
                bool flag = isHaveFuMengZhuKongWei();
                if (flag)
                {
                    choice.Add((int)TipsLookType.RenFuMengZhu, TMLocalization.Get("STR_RENMINGFUMENGZHU5944"));
                }
                choice.Add((int)TipsLookType.TiChu, TMLocalization.Get("STR_TICHUZHANMENG2979"));
            }
            else if (MyJob == (int)ZhanMengZhiWus.FuShouLing)
            {

                if (OtherJob == (int)ZhanMengZhiWus.None || OtherJob >= (int)ZhanMengZhiWus.FuShouLing)
                {
                    choice.Add((int)TipsLookType.TiChu, TMLocalization.Get("STR_TICHUZHANMENG2979"));
                }
            }
            // Flowers are offered only for members whose row data shows them online.
            if (item.data.OnlineState == 1)
            {
                choice.Add((int)TipsLookType.SendFlower, TMLocalization.Get("STR_ZENGSONGXIANHUA46"));
            }
            choice.Add((int)TipsLookType.Friend, TMLocalization.Get("STR_JIAWEIHAOYOU1164"));
            // The menu is parented to this window's panel at WindowDepth + 5, so it draws above
            // the member rows.
            DalbeNo.ShowMenuWidget(choice, OnMenuClickHandler, aTmUIPanel.transform, WindowDepth + 5);
        }
    }

    private void OnMenuClickHandler(int idx)
    {
        #region 玩家Menu显示控制

        // The selection highlight is cleared on every row that has one enabled before the chosen
        // action runs.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].Spr_Select.enabled)
                ItemList[i].Spr_Select.gameObject.SetActive(false);
        }

        #endregion

        // The name is read from the row before the switch; the Friend and Chat cases then reformat
        // it with the BHZhiwu's ZoneID.
        string name = m_CurFightTeamItem != null ? m_CurFightTeamItem.Lbl_PlayerName.text : string.Empty;
        switch ((TipsLookType)idx)
        {
            case TipsLookType.Look:

                if (m_CurFightTeamItem != null)
                    GameInstance.Game.SpriteGetOtherAttrib(m_CurFightTeamItem.RoleId);
                break;
            // Leadership transfer needs confirmation and then sets the target (OtherId) to
            // ShouLing.
            case TipsLookType.ZhuanMengZhu:
                DalbeNo.MessageBox(TMLocalization.Get("STR_ZHANMENGZHIYOUYIMING5945"),
                                  (GameObject sv) =>
                                  {
                                      if (ZhanMengDetailData != null)
                                      {
                                          GameInstance.Game.SpriteUpdateBHMemberZhiWu(ZhanMengDetailData.BHID, OtherId, (int)ZhanMengZhiWus.ShouLing);
                                      }
                                  });
                break;
            // Appointment sends at once, with no confirmation dialog.
            case TipsLookType.RenFuMengZhu:
                if (ZhanMengDetailData != null)
                {
                    GameInstance.Game.SpriteUpdateBHMemberZhiWu(ZhanMengDetailData.BHID, OtherId, (int)ZhanMengZhiWus.FuShouLing);
                }
                break;
            // DeleMember refuses the BangHui's BZRoleID and asks for confirmation before sending
            // the removal.
            case TipsLookType.TiChu:
                if (m_CurFightTeamItem != null)
                {
                    DeleMember(m_CurFightTeamItem.RoleId, name);
                }
                break;
            case TipsLookType.TanHe:
                string content = TMLocalization.Get("STR_QUERENXIANGBENMENGSUO5946");
                DalbeNo.MessageBox(content, (GameObject sv) => { GameInstance.Game.SpriteZhanMengTanHeCmd(string.Empty); });
                break;

            case TipsLookType.Friend:
                if (ZhanMengDetailData != null)
                {
                    name = Global.FormatRoleName(ZhanMengDetailData.ZoneID, name);
                }
                if (m_CurFightTeamItem != null)
                {
                    GameInstance.Game.SpriteAddFriend(m_CurFightTeamItem.RoleId, name);
                }
                break;
            // Demotion sets the member to NormalChengYuan (5) after confirmation; the callback
            // reads ZhanMengDetailData when it runs.
            case TipsLookType.JiangMengZhong:
                {
                    string msg = string.Format(TMLocalization.Get("STR_SHIFOUJIANGCONGFUMENG5947"), name);
                    DalbeNo.MessageBox(msg, (GameObject sv) =>
                    {
                        GameInstance.Game.SpriteUpdateBHMemberZhiWu(ZhanMengDetailData.BHID, OtherId, (int)ZhanMengZhiWus.NormalChengYuan);
                    });
                }
                break;
            // Opens a private chat with the row's data, then clears the top bar's return callback
            // before the window call below.
            case TipsLookType.Chat:
                if (m_CurFightTeamItem != null && ZhanMengDetailData != null)
                {
                    name = Global.FormatRoleName(ZhanMengDetailData.ZoneID, m_CurFightTeamItem.Lbl_PlayerName.text);
                }

                if (null != m_CurFightTeamItem &&
                    null != m_CurFightTeamItem.data)
                {
                    PlayZone.GetInstance().ShowPrivateChat(
                            m_CurFightTeamItem.RoleId, name,
                            Global.Data.roleData.ZoneID,
                            m_CurFightTeamItem.data.Level,
                            m_CurFightTeamItem.data.Occupation,
                            m_CurFightTeamItem.data.Sex,
                            m_CurFightTeamItem.data.openid,
                            m_CurFightTeamItem.data.headIconURL);
                }
                if (GameUIFrameLogic.GetInstance().m_iPublicTopUILogic != null)
                    GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.OnCloseReturnCallBack = null;
                DalbeNo.UI(UIWinowsType(), false, false, true, true);
            break;
            // Team invites are refused in the listed scenes and inside the lost city. A target
            // already in a copy team gets a hint, and the handler returns without inviting.
            case TipsLookType.Team:
                SceneUIClasses curScenceClass = Global.GetMapSceneUIClass(-1);
                if (curScenceClass == SceneUIClasses.KFXuHuanFuBen ||
                    curScenceClass == SceneUIClasses.LuoLanChengZhan ||curScenceClass == SceneUIClasses.TieXueLuJing ||
                    curScenceClass == SceneUIClasses.PKKing || LostCityInfoUILogic.InLostCity(Global.GetMapSceneUIClass(-1)))
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
                }
                else if (m_CurFightTeamItem != null)
                {
                    if (TeamUIManager.IsPlayerInCopyTeam(m_CurFightTeamItem.data.RoleID))
                    {
                        Super.HintMainText(TMLocalization.Get("STR_GAIWANJIAYIJINGZAI3919"));
                        return;
                    }
                    TeamUIManager.RequestInviteRole(m_CurFightTeamItem.data.RoleID);
                }
                break;
            case TipsLookType.CopyName:
                if (m_CurFightTeamItem == null || m_CurFightTeamItem.data == null)
                    return;

                Super.HintMainText(TMLocalization.Get("STR_YICHENGGONGJIANGJIAOSE5948"));
                AldaRix.JavaPlugins.QMQJJava.SetClipBoardData(m_CurFightTeamItem.data.RoleName);
                break;
            // Flowers need the feature to be unlocked and the current scene to be ZhanMengLingDi
            // or scene class 0; cross-server maps and other scenes get their own hints. The flower
            // window is given OtherId only if it actually opened.
            case TipsLookType.SendFlower:
                //截获赠送鲜花功能判断
                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Flower, false, false))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"));
                    return;
                }
                if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.ZhanMengLingDi || Global.GetMapSceneUIClass(-1) == 0)//只能同图或者同城赠送
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FlowerUI, true, false, true, true);
                    FlowerUILogic flowerUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) as FlowerUILogic;
                    if (flowerUI != null && flowerUI.isOpen())
                    {
                        flowerUI.InitTargetData(OtherId);
                    }
                }
                else if (Global.isKuaFuMap(-1, true))
                {
                    Super.HintMainText(TMLocalization.Get("STR_WUFAZAIKUAFUSHI335"));
                }
                else
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN155"));
                }
                break;
            case TipsLookType.None:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// With no MgrItemList there is always a free slot. Otherwise the FuShouLing entries are
    /// counted and compared with FuMengZhuNum for the current QiLevel, or with 2 when that config
    /// row is missing; one FuShouLing against a limit of 2 means a slot is free.
    /// </summary>
    private bool isHaveFuMengZhuKongWei()
    {
        if (ZhanMengDetailData.MgrItemList == null) return true;
        int fumengzhuCount = 0;
        for (int i = 0; i < ZhanMengDetailData.MgrItemList.Count; i++)
        {
            if (ZhanMengDetailData.MgrItemList[i].BHZhiwu == (int)ZhanMengZhiWus.FuShouLing)
            {
                fumengzhuCount++;
            }
        }
        ZhanMengJiBieVO zmdata = ConfigVO<ZhanMengJiBieVO>.Instance.GetData(ZhanMengDetailData.QiLevel);
        if (zmdata!=null)
        return fumengzhuCount < zmdata.FuMengZhuNum;
        return fumengzhuCount < 2;
    }

    private void DeleMember(int RoleID, string OtherName)
    {

        if (ZhanMengDetailData == null)
            return;
        // BZRoleID is checked here on the client, so the BHZhiwu's recorded leader can never be
        // offered for removal.
        if (ZhanMengDetailData.BZRoleID == RoleID)
        {
            Super.HintMainText(TMLocalization.Get("STR_MENGZHUWUFABEIKAI3091"));
            return;
        }
        string msg = string.Format(TMLocalization.Get("STR_NINQUERENYAOKAICHU3093"), OtherName);
        DalbeNo.MessageBox(msg,
                        (GameObject sv) =>
                        {
                            GameInstance.Game.SpriteRemoveBHMember(Global.Data.roleData.Faction, RoleID, OtherName);
                        });

    }

    /// <summary>
    /// 刷新标签列表，删除操作
    /// </summary>
    public void RefreshItemList(int retCode, int bhid, int otherRoleID)
    {
        // A negative code queries the detail again and shows a message for each known code: -1001,
        // -1020 and -1021 have their own text, and any other code shows a generic removal failure.
        if (retCode < 0)
        {
            GameInstance.Game.SpriteQueryBangHuiDetail(bhid);
            if (retCode == -1001) // 该战盟已不存在
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_ZHANMENGYIBUCUNZAI5949")));
            }
            else if (retCode == -1020) // 该玩家已经离开战盟
            {
                Super.HintMainText(TMLocalization.Get("STR_GAIWANJIAYIJINGLI3102"));
            }
            else if (retCode == -1021) // 该玩家不在线上
            {
                Super.HintMainText(TMLocalization.Get("STR_GAIWANJIAYIBUZAI5950"));
            }
            else
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_KAICHUCHENGYUANSHIFA5951")));
            }
            return;
        }

        if (ItemList == null)
            return;

        // Only the first row with a matching RoleId is removed; with the online filter on, a
        // removed offline member may have no row at all.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].RoleId == otherRoleID)
            {
                FightTeamManagerItem managerItem = ItemList[i];

                Super.HintMainText(managerItem.Lbl_PlayerName.text + TMLocalization.Get("STR_BEIYICHUZHANMENG5952"));

                ItemList.RemoveAt(i);
                // DestroyImmediate removes the child now; Destroy is deferred, so the Reposition
                // below would still lay out the removed row.
                DestroyImmediate(managerItem.gameObject);
                break;
            }
        }
        // TotalNum is lowered by hand; OnSubmitExit reads it to decide whether the leader may
        // dissolve.
        if (null != ZhanMengDetailData)
            ZhanMengDetailData.TotalNum--;

        m_RolesGrid.Reposition();
    }


    #endregion
    #endregion

    public void NotifyBangHuiMemberZhiWu(int retCode, int bhid, int otherRoleID, int zhiWu)
    {
        // The detail and the member list are queried again before the code is checked, so the list
        // refreshes after failures as well as successes.
        GameInstance.Game.SpriteQueryBangHuiDetail(bhid);
        GameInstance.Game.SpriteGetBangHuiMemberDataList(bhid, SerchType.Serch_NULL);
        if (retCode < 0)
        {
            Super.HintMainText(BangHuiErrorCodes.GetErrorMsg(retCode));
            return;
        }
    }


    #region 申请名单
    /// <summary>
    /// 自动刷新
    /// 代替以前的UIUpdate
    /// </summary>
    /// <param name="deltaTime"></param>
    public override void Update(float deltaTime)
    {
        // Runs only while the application panel is visible. For example, with LastRecuritTime 1000
        // and the current time 1012 seconds, the button stays disabled and shows 18 seconds left,
        // and it re-enables once 30 seconds have passed.
        if (m_FightTeamApplyListUI.activeInHierarchy)
        {
            long curTimeLong = Global.GetCorrectLocalTime() / 1000;
            long lastTimeSpan = curTimeLong - LastRecuritTime;

            if (lastTimeSpan < RecruitCD)
            {
                m_Btn_CallUp.isEnabled = false;
                m_Btn_CallUp.Label.text = string.Format(TMLocalization.Get("STR_DENGDAI5956"), RecruitCD - lastTimeSpan);
            }
            else
            {
                m_Btn_CallUp.isEnabled = true;
                m_Btn_CallUp.Label.text = TMLocalization.Get("STR_FABUZHAOMU800");
            }
        }
    }
    /// <summary>
    /// 显示数据处理
    /// </summary>
    public void DisplayApplyList()
    {
        #region 显示申请名单模糊背景
        // The blur child is created once and kept. Unity's bool test on the component is also
        // false after it has been destroyed, in which case a new child is created.
        if (!m_ApplyListBlurTex)
        {
            GameObject blur = new GameObject("blur");
            Transform t = blur.transform;
            t.SetParent(m_FightTeamApplyListUI.transform);
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            m_ApplyListBlurTex = blur.AddComponent<UITexture>();
            NGUITools.AddMissingComponent<TMUIAdaption>(blur);
        }

        // The texture is fetched whenever mainTexture is null; CloseApplyList releases it and sets
        // it to null, so each reopening gets a fresh blurred background sized to the first
        // UIRoot's manual size.
        if (m_ApplyListBlurTex != null && m_ApplyListBlurTex.mainTexture == null)
        {
            m_ApplyListBlurTex.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
            m_ApplyListBlurTex.height = UIRoot.list[0].manualHeight;
            m_ApplyListBlurTex.width = UIRoot.list[0].manualWidth;
        }
        #endregion
        // The panel is shown before the queue check, so an empty queue still opens it with the "no
        // requests" state.
        m_FightTeamApplyListUI.SetActive(true);
       
        #region 申请列表显示
        if (Super.GData.BangHuiUIItemQueue == null || Super.GData.BangHuiUIItemQueue.Count <= 0)
        {
            m_NoApplyRequest.SetActive(true);
            m_HaveApplyRequest.SetActive(false);
            return;
        }
        else
        {
            m_NoApplyRequest.SetActive(false);
            m_HaveApplyRequest.SetActive(true);
            // Rows are rebuilt from the queue each time. Each button's name is set to its index in
            // ApplyItemList, and the click handlers parse that name to find the row.
            TMTools.ClearAllChild(m_ApplyGrid.transform);
            ApplyItemList = new List<FightTeamEventItem>();
            for (int i = 0; i < Super.GData.BangHuiUIItemQueue.Count; i++)
            {
                GameObject obj = NGUITools.AddChild(m_ApplyGrid.gameObject, m_ApplyRoleItem);
                obj.SetActive(true);
                FightTeamEventItem item = obj.GetComponent<FightTeamEventItem>();
                //显示申请名单列表
                item.SetItemInfo(Super.GData.BangHuiUIItemQueue[i]);
                item.Btn_Agree.MouseLeftButtonUp = OnAgreeApply;
                item.Btn_Agree.name = i.ToString();
                item.Btn_Refuse.MouseLeftButtonUp = OnRefuseApply;
                item.Btn_Refuse.name = i.ToString();
                ApplyItemList.Add(item);
            }
            m_ApplyGrid.Reposition();
            m_ApplyGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

            #region 申请名单滚动效果
            List<Transform> items = m_ApplyGrid.GetChildList();
            for (int i = 0; i < items.Count; i++)
            {
                TweenScale itemBgTween = items[i].GetComponentInChildren<TweenScale>();
                itemBgTween.itemIndex = i;
                // ResetToBeginning makes the scale tween play again when the list is reopened, not
                // just the first time.
                itemBgTween.ResetToBeginning();
                itemBgTween.PlayForward();
            }
            #endregion
        }
        #endregion
    }

    #region 申请名单处理方法
    void OnAgreeApply(GameObject go)
    {
        // The index from the button name points into ApplyItemList, which is never compacted, so
        // it stays valid after other rows are handled.
        int index = int.Parse(go.name);
        FightTeamEventItem item = ApplyItemList[index].GetComponent<FightTeamEventItem>();
        GameInstance.Game.AddBHMember(item.BangHuiUIData.BHID, item.BangHuiUIData.OtherRoleID, item.BangHuiUIData.OtherRoleName);
        if (Super.GData.BangHuiUIItemQueue != null)
        {
            // The queue entry is removed by reference; once the queue is empty, the application
            // tip is switched off.
            Super.GData.BangHuiUIItemQueue.Remove(item.BangHuiUIData);  //移除处理的当前请求
            if (Super.GData.BangHuiUIItemQueue.Count == 0)
            {
                ActivityTipManager.SetActivityTipItemActive(15002, false);
            }
        }
        // Detaching first keeps the row out of the Reposition below, even though Destroy only
        // takes effect at the end of the frame.
        item.transform.SetParent(null);
        Destroy(item.gameObject);
        m_ApplyGrid.Reposition();
    }
    void OnRefuseApply(GameObject go)
    {
        // Works like OnAgreeApply but sends a refusal and shows a success hint.
        int index = int.Parse(go.name);
        FightTeamEventItem item = ApplyItemList[index].GetComponent<FightTeamEventItem>();
        GameInstance.Game.SpriteRefuseApplyToBHMember(item.BangHuiUIData.BHID, item.BangHuiUIData.OtherRoleID);
        if (Super.GData.BangHuiUIItemQueue != null)
        {
            Super.GData.BangHuiUIItemQueue.Remove(item.BangHuiUIData);
            if (Super.GData.BangHuiUIItemQueue.Count == 0)
            {
                ActivityTipManager.SetActivityTipItemActive(15002, false);
            }
        }
        item.transform.SetParent(null);
        Destroy(item.gameObject);
        m_ApplyGrid.Reposition();
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }
    void CloseApplyList()
    {
        // The blur texture is handed back to UIManage as a RenderTexture and cleared, so
        // DisplayApplyList fetches a new one next time.
        if (m_ApplyListBlurTex)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_ApplyListBlurTex.mainTexture as RenderTexture, false);
            m_ApplyListBlurTex.mainTexture = null;
        }
        m_FightTeamApplyListUI.SetActive(false);
    }
    void OnRefuseAll()
    {
        // The loop runs backwards over ApplyItemList, sending a refusal and removing the queue
        // entry for each row not yet handled before destroying it immediately.
        for (int i = ApplyItemList.Count - 1; i >= 0; i--)
        {
            // Rows already handled by agree or refuse were destroyed, and destroyed Unity objects
            // compare equal to null, so they are skipped here.
            if (ApplyItemList[i] == null)
                continue;
            GameInstance.Game.SpriteRefuseApplyToBHMember(ApplyItemList[i].BangHuiUIData.BHID, ApplyItemList[i].BangHuiUIData.OtherRoleID);
            if (Super.GData.BangHuiUIItemQueue != null)
            {
                Super.GData.BangHuiUIItemQueue.Remove(ApplyItemList[i].BangHuiUIData);
                if (Super.GData.BangHuiUIItemQueue.Count == 0)
                {
                    ActivityTipManager.SetActivityTipItemActive(15002, false);
                }
            }
            // Destroyed at once so that the Reposition after the loop lays out an empty grid.
            DestroyImmediate(ApplyItemList[i].gameObject);
        }
        m_ApplyGrid.Reposition();
    }
    #endregion
    #endregion
    /// <summary>
    /// 退出Fight Team后清除Fight Team的红点
    /// </summary>
    public static void ClearFightTeamHongDian()
    {
        // Static, so it can run without an open window. It only switches the eight tip types off
        // and unregisters no callbacks, such as ApplyListTiShiInfo.
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.GuildFuLi, false);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.GuildIcon, false);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.GuildApply, false);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.GuildCanDonate, false);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.GuildDonate, false);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.GuildManager, false);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.GuildHouse, false);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.LostCity, false);
    }
}
