/*
 * Shows the red packet list window, which has three tabs: world, team and personal. It asks the
 * server for the selected tab's packets and draws them. SetParam or a tab click calls
 * SetSelectBtn, which checks the level requirement, stores selectIndex and sends the list query.
 * The reply is expected to arrive through RefreshList, which stores it in cache and starts a
 * coroutine that fills one grid cell per frame. Opening a packet goes through the rob button,
 * which has a 0.3 second lock timed in Update. Afterwards RefreshItem updates only that cell, and
 * SetActivityTip updates the tab's red point in ActivityTipManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using UnityEngine;

/// <summary>
/// 红包界面逻辑
/// </summary>
public class RedBagUILogic : AldaRix.UIEngine.TMUIBase
{
    // 数量抢光
    protected const string n_BtnLabel = "BtnLabel";
    // 玩家名字
    protected const string n_BtnName = "BtnName";
    // 提示
    protected const string n_BtnTip = "BtnTip";
    // 状态
    protected const string n_BtnState = "BtnState";
    // 抢
    protected const string n_BtnRob = "BtnRob";
    // 抢图片
    protected const string n_SpriteRob = "SpriteRob";
    // 返回
    protected const string n_BtnClose = "BtnClose";
    // 发红包
    protected const string n_BtnSend = "BtnSend";
    // 刷新
    protected const string n_BtnRefresh = "BtnRefresh";
    // 历史记录
    protected const string n_BtnHistory = "BtnHistory";
    // 展示信息
    protected const string n_ShowLabel = "ShowLabel";
    // 无信息
    protected const string n_NoneLabel = "NoneLabel";
    // 标题名字
    protected const string n_TitleLb = "TitleLb";
    // 背景遮黑
    protected const string n_OnClickClose = "OnClickClose";
    // 世界
    protected const string n_WorldBtn = "WorldBtn";
    // 战队
    protected const string n_FightTeamBtn = "FightTeamBtn";
    // 个人
    protected const string n_PersonBtn = "PersonBtn";
    // Collider
    protected const string n_Collider = "Collider";
    // 红包物体
    protected const string n_RedBagItem = "RedBagItem";
    // 世界提示
    protected const string n_WorldTiShi = "WorldTiShi";
    // 战队提示
    protected const string n_FactionTiShi = "FactionTiShi";
    // 个人提示
    protected const string n_PersonTiShi = "PersonTiShi";
    // Grid
    protected const string n_RedBagBtnGrid = "RedBagBtnGrid";
    // RedBagGrid
    protected const string n_RedBagGrid = "RedBagGrid";
    // 数量抢光
    protected UILabel m_BtnLabel;
    // 玩家名字
    protected UILabel m_BtnName;
    // 提示
    protected UILabel m_BtnTip;
    // 状态
    protected UILabel m_BtnState;
    // 抢
    protected GameObject m_BtnRob;
    // 抢图片
    protected GameObject m_SpriteRob;
    // 返回
    protected TMButton m_BtnClose;
    // 发红包
    protected TMButton m_BtnSend;
    // 刷新
    protected TMButton m_BtnRefresh;
    // 历史记录
    protected TMButton m_BtnHistory;
    // 展示信息
    protected UILabel m_ShowLabel;
    // 无信息
    protected UILabel m_NoneLabel;
    // 标题名字
    protected UILabel m_TitleLb;
    // 背景遮黑
    protected UITexture m_OnClickClose;
    // 世界
    protected UIToggle m_WorldBtn;
    // 战队
    protected UIToggle m_FightTeamBtn;
    // 个人
    protected UIToggle m_PersonBtn;
    // Collider
    protected GameObject m_Collider;
    // 红包物体
    protected GameObject m_RedBagItem;
    // 世界提示
    protected GameObject m_WorldTiShi;
    // 战队提示
    protected GameObject m_FactionTiShi;
    // 个人提示
    protected GameObject m_PersonTiShi;
    // Grid
    protected UIGrid m_RedBagBtnGrid;
    // RedBagGrid
    protected UIGrid m_RedBagGrid;

    /// <summary>
    /// Currently selected tab as a RedPacketType value; it starts at 0 so that the first
    /// SetSelectBtn call with 1, 2 or 3 always counts as a change and sends a query.
    /// </summary>
    private int selectIndex = 0;

    private RedBagVO redBagVO;
    /// <summary>
    /// Last list received through RefreshList; ShowRedBagItem and both public RefreshItem overloads
    /// read it, and Close clears it.
    /// </summary>
    private QueryRedPacketList cache;
    /// <summary>
    /// Set when the rob button is clicked and cleared by Update after 0.3 seconds, so repeated
    /// clicks inside that window send no further open commands.
    /// </summary>
    private bool isLock = false;
    /// <summary>
    /// Seconds summed since isLock was set; reset to 0 when the lock is released.
    /// </summary>
    private float deltaTotal = 0;

    /// <summary>
    /// Static, so its red point data outlives any single window and is shared by every instance.
    /// </summary>
    private static RedPacketInitList redPacketDic;
    /// <summary>
    /// Handle of the running ShowRedBagItem coroutine, kept so a newer list or Close can stop an
    /// older one before it finishes drawing.
    /// </summary>
    private IEnumerator showRedBagIEnumerator;
    private static Queue<long> queueRedBag;

    public static Queue<long> QueueRedBag
    {
        get
        {
            // Created lazily on first read, so callers never get null unless null was assigned
            // through the setter.
            if (queueRedBag == null)
            {
                queueRedBag = new Queue<long>();
            }
            return queueRedBag;
        }
        set
        {
            queueRedBag = value;
        }
    }
    public static RedPacketInitList RedPacketDic
    {
        get
        {
            // Same lazy creation as QueueRedBag; the list code calls RemovePassRedBagID and
            // IsRedPointBtType on it without a null check, so it relies on this getter.
            if (redPacketDic == null)
            {
                redPacketDic = new RedPacketInitList();
            }
            return redPacketDic;
        }
        set
        {
            redPacketDic = value;
        }
    }


    #region 基类方法
    //打开UI
    public override void Open()
    {
        // Reopening an open window first runs Close, which unregisters the tips, releases the blur
        // texture and stops the coroutine before the layout loads again.
        if (isOpen())
        {
            Close();
        }

        this.m_bIsFullScreenUI = false;
        // 加载ui
        base.Open();
        LoadUIByPath(UIConst.UI_REDBAGLIST_PATH);

        OpenForm();
    }

    public override void Close()
    {
        // 注销活动提示
        ActivityTipManager.RegActivityTipItem(301, null);
        // Passing null replaces the callbacks registered in OnUILoadFinish, so tip changes no
        // longer touch widgets of a closed window.
        ActivityTipManager.RegActivityTipItem(302, null);
        ActivityTipManager.RegActivityTipItem(303, null);

        CloseBak();

        // The coroutine runs on MainGame._current rather than on this class, so it must be stopped
        // there or it would keep drawing into the grid after closing.
        if (showRedBagIEnumerator != null && MainGame._current != null)
        {
            MainGame._current.StopCoroutine(showRedBagIEnumerator);
        }

        cache = null;

        base.Close();
    }

    /// <summary>
    ///   设置参数: 1-世界; 2-战队; 3-个人
    /// </summary>
    /// <param name="param"></param>
    public override void SetParam(object param)
    {
        // The cast needs a boxed int; with null the world tab is chosen.
        if (param != null)
        {
            SetSelectBtn((int)param);
        }
        else
        {
            SetSelectBtn(1);
        }
    }

    //ui类型
    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_RedBagUI;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindowLevel_3;
    }

    // 每帧刷新
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        // Example: with frames of 0.1 s, deltaTotal reaches 0.1, 0.2 and then 0.3, which meets the
        // 0.3 f threshold, so the lock is released on the third frame after the click.
        if (isLock)
        {
            deltaTotal += deltaTime;
            if (deltaTotal >= 0.3f)
            {
                isLock = false;
                deltaTotal = 0f;
            }
        }
    }

    // ui加载
    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Every widget below is looked up by its name constant; the later code uses these fields
        // without null checks, so the layout must contain each name.
        m_BtnClose = GetTMButton(n_BtnClose);
        m_BtnSend = GetTMButton(n_BtnSend);
        m_BtnRefresh = GetTMButton(n_BtnRefresh);
        m_BtnHistory = GetTMButton(n_BtnHistory);
        m_ShowLabel = GetLabel(n_ShowLabel);
        m_NoneLabel = GetLabel(n_NoneLabel);
        m_TitleLb = GetLabel(n_TitleLb);
        m_OnClickClose = GetUITexture(n_OnClickClose);
        m_WorldBtn = GetToggle(n_WorldBtn);
        m_FightTeamBtn = GetToggle(n_FightTeamBtn);
        m_PersonBtn = GetToggle(n_PersonBtn);
        m_Collider = GetGameObject(n_Collider);
        m_RedBagItem = GetGameObject(n_RedBagItem);
        m_WorldTiShi = GetGameObject(n_WorldTiShi);
        m_FactionTiShi = GetGameObject(n_FactionTiShi);
        m_PersonTiShi = GetGameObject(n_PersonTiShi);
        m_RedBagBtnGrid = GetGrid(n_RedBagBtnGrid);
        m_RedBagGrid = GetGrid(n_RedBagGrid);

        // 默认添加按钮事件
        m_BtnClose.MouseLeftButtonUp = this.OnBtnCloseClick;
        m_BtnSend.MouseLeftButtonUp = this.OnBtnSendClick;
        m_BtnRefresh.MouseLeftButtonUp = this.OnBtnRefeshClick;
        m_BtnHistory.MouseLeftButtonUp = this.OnBtnHistoryClick;
        // 事件
        UIEventListener.Get(m_WorldBtn.gameObject).onClick = go =>
        {
            // Tab clicks do not change toggles themselves; SetSelectBtn and RefreshSelectBtn set
            // all three toggle values to match selectIndex.
            SetSelectBtn((int)RedPacketType.RP_World);
        };
        UIEventListener.Get(m_FightTeamBtn.gameObject).onClick = go =>
        {
            // A player with no team data or a Faction of 0 or less gets a hint instead.
            // RefreshSelectBtn then sets the toggles back, because NGUI may already have switched
            // the clicked tab on.
            if (Global.Data.roleData == null || Global.Data.roleData.Faction <= 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHANGWEIJIARUZHANMENG6980"), 0, MainHintLogic.HintIconType.Goods);
                RefreshSelectBtn();
                return;
            }

            SetSelectBtn((int)RedPacketType.RP_Faction);
        };
        UIEventListener.Get(m_PersonBtn.gameObject).onClick = go =>
        {
            SetSelectBtn((int)RedPacketType.RP_Person);
        };

        // 注册活动提示
        ActivityTipManager.RegActivityTipItem(301, (int key, ActivityTipItem value) =>
        {
            // ActivityTipManager calls these with the tip state; 301, 302 and 303 are the same ids
            // SetActivityTip writes for world, team and personal.
            m_WorldTiShi.SetActive(value.IsActive);
        });
        ActivityTipManager.RegActivityTipItem(302, (int key, ActivityTipItem value) =>
        {
            m_FactionTiShi.SetActive(value.IsActive);
        });
        ActivityTipManager.RegActivityTipItem(303, (int key, ActivityTipItem value) =>
        {
            m_PersonTiShi.SetActive(value.IsActive);
        });

        // The order matters: the background is set first, then the toggles and title for the
        // current selectIndex, then all cells are hidden until a list arrives.
        AddBak();
        RefreshSelectBtn();
        InitList();
        // This sets the rob sprite on the m_RedBagItem template, so cells that ShowRedBagItem
        // clones from it later start with the same sprite.
        NetAtlasManagerEx.SetAtlasAndSprite(GetGameObject(n_SpriteRob, m_RedBagItem), "local_Atlas", "button_qiang");

        // 特殊语言处理
        if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
        {
            // For non-"zh" text when Context.IsDNY is set, the unselected tab sprite becomes 200
            // wide and the selected one 160, and the outline or shadow effect is removed from the
            // labels.
            m_WorldBtn.transform.Find("normal").gameObject.GetComponent<UISprite>().width = 200;
            m_WorldBtn.transform.Find("select").gameObject.GetComponent<UISprite>().width = 160;
            m_WorldBtn.transform.Find("select/Label").gameObject.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            m_FightTeamBtn.transform.Find("normal").gameObject.GetComponent<UISprite>().width = 200;
            m_FightTeamBtn.transform.Find("select").gameObject.GetComponent<UISprite>().width = 160;
            m_FightTeamBtn.transform.Find("select/Label").gameObject.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            m_PersonBtn.transform.Find("normal").gameObject.GetComponent<UISprite>().width = 200;
            m_PersonBtn.transform.Find("select").gameObject.GetComponent<UISprite>().width = 160;
            m_PersonBtn.transform.Find("select/Label").gameObject.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;

            m_TitleLb.gameObject.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
        }
    }

    #endregion

    #region 初始化
    // 需要根据不同语种进行调整ui
    protected override void InitializeComponent_Local()
    {
        // 刷新
        m_BtnRefresh.transform.localPosition = new Vector3(50, -214, 0);
        // 历史记录
        m_BtnHistory.transform.localPosition = new Vector3(212, -214, 0);
    }

    /// <summary>
    /// True uses the blurred UI background and false the blurred scene. The texture is only taken
    /// when none is set, so repeated calls do not take a second one or add a second click handler.
    /// </summary>
    public void AddBak(bool uiBackground = true)
    {
        if (m_OnClickClose != null && m_OnClickClose.mainTexture == null)
        {
            if (uiBackground)
            {
                m_OnClickClose.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
            }
            else
            {
                m_OnClickClose.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
            }

            // Clicking the dimmed background closes the window.
            UIEventListener.Get(m_OnClickClose.gameObject).onClick = go =>
            {
                Close();
            };
        }
    }

    public void CloseBak()
    {
        if (m_OnClickClose && m_OnClickClose.mainTexture)
        {
            // The texture is released as a RenderTexture and the field is set to null. That lets
            // the next AddBak take a new texture, and it also stops a second CloseBak from
            // releasing the same texture twice.
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_OnClickClose.mainTexture as RenderTexture, true);
            m_OnClickClose.mainTexture = null;
        }
    }

    // 返回
    private void OnBtnCloseClick(GameObject go)
    {
        Close();
    }
    // 发红包
    private void OnBtnSendClick(GameObject go)
    {
        // The send window gets the current tab as a string, while the history window below gets it
        // as an int.
        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_RedBagSendUI, true, false, true, true, selectIndex.ToString());
    }
    // 刷新
    private void OnBtnRefeshClick(GameObject go)
    {
        OnRefreshClick();
    }
    // 历史记录
    private void OnBtnHistoryClick(GameObject go)
    {
        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_RedBagRecordUI, true, false, true, true, selectIndex);
    }

    public void OnRefreshClick()
    {
        // Asks the server again for the current tab; unlike SetSelectBtn this does not require the
        // tab to have changed.
        GameInstance.Game.SpriteChaXunHongBaoListCmd(selectIndex);
    }

    /// <summary>
    ///    初始化界面
    /// </summary>
    public void InitList()
    {
        // Cells are only hidden, never destroyed, so ShowRedBagItem can reuse them by index.
        int cellCount = m_RedBagGrid.transform.childCount;
        for (int i = 0; i < cellCount; i++)
        {
            m_RedBagGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        m_NoneLabel.gameObject.SetActive(true);
    }
    /// <summary>
    ///   刷新红包是否被抢的状态
    /// </summary>
    public void RefreshItem(long key, bool isPrivate)
    {
        // Called after a packet is opened. Without a cached list nothing happens, because there is
        // no row to redraw.
        if (cache != null)
        {
            if (cache.HadPickedList == null)
            {
                cache.HadPickedList = new List<long>();
            }

            // Private opens are not recorded as picked. The Contains check keeps an id from being
            // added twice when the same result arrives again.
            if (!isPrivate && !cache.HadPickedList.Contains(key))
            {
                cache.HadPickedList.Add(key);
            }
            RefreshItem(key);
        }
    }

    /// <summary>
    ///   查询红包 列表
    /// </summary>
    public void RefreshList(QueryRedPacketList data = null, bool isRefresh = true)
    {
        // The data is stored before any check, so an empty or null reply also replaces the old
        // cache and later single-cell refreshes have nothing to find.
        cache = data;
        int cellCount = m_RedBagGrid != null ? m_RedBagGrid.transform.childCount : 0;
        if (m_RedBagGrid != null)
        {
            for (int i = 0; i < cellCount; i++)
            {
                m_RedBagGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        // Empty reply: all cells stay hidden, the "no info" label is shown, and neither the
        // coroutine nor the red point update runs.
        if (data == null || data.RedPackets == null || data.RedPackets.Count <= 0)
        {
            m_NoneLabel.gameObject.SetActive(true);
            return;
        }
        else
        {
            m_NoneLabel.gameObject.SetActive(false);
        }

        if (MainGame._current != null)
        {
            // Only one fill runs at a time; a reply that arrives during a fill stops the old one
            // so the two cannot write the same cells.
            if (showRedBagIEnumerator != null)
            {
                MainGame._current.StopCoroutine(showRedBagIEnumerator);
            }
            showRedBagIEnumerator = ShowRedBagItem();
            MainGame._current.StartCoroutine(showRedBagIEnumerator);
        }

        if (isRefresh && m_RedBagGrid != null)
        {
            // With isRefresh the grid is asked to reposition and its parent scroll view goes back
            // to the start; ShowRedBagItem also places each cell itself.
            m_RedBagGrid.repositionNow = true;
            if (m_RedBagGrid.transform.parent != null && m_RedBagGrid.transform.parent.GetComponent<UIScrollView>() != null)
            {
                m_RedBagGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            }
        }
    }

    IEnumerator ShowRedBagItem()
    {
        // Inspector values for cell size and items per row are used when the grid exists; the
        // literals below apply only when it does not.
        int cellCount = m_RedBagGrid != null ? m_RedBagGrid.transform.childCount : 0;
        bool isRedbagPoint = false;
        bool hasRedBag = true;
        float width = 224;
        float height = 294;
        float limitNum = 4;
        if (m_RedBagGrid != null)
        {
            width = m_RedBagGrid.cellWidth;
            height = m_RedBagGrid.cellHeight;
            limitNum = m_RedBagGrid.maxPerLine;
        }

        if (cache != null && cache.RedPackets != null && cache.RedPackets.Count > 0)
        {
            for (int i = 0; i < cache.RedPackets.Count; i++)
            {
                bool isOpen = false;
                bool hasPick = false;
                bool isFin = false;
                RedPacketData rpd = cache.RedPackets[i];

                // Finished means the pick count has reached the number of shares, for example 5
                // picks of a 5 share packet.
                isFin = rpd.HadPickedTimes >= rpd.RedPacket.PacketCount;

                DateTime endTime = System.DateTime.Parse(cache.RedPackets[i].EndRecordPacketTime);
                DateTime sendLineTime = System.DateTime.Parse(cache.RedPackets[i].SendPacketTime);
                DateTime endLineTime = System.DateTime.Parse(cache.RedPackets[i].EndPacketTime);
                DateTime nowTime = Global.GetCorrectDateTime();

                // Cleared for every packet, including skipped ones, so after the loop the "no
                // info" label is hidden whenever the list was not empty.
                hasRedBag = false;

                // 当前时间在红包有效时间 之内
                if (nowTime.Ticks >= sendLineTime.Ticks && nowTime.Ticks <= endLineTime.Ticks)
                {
                    isOpen = true;
                }
                else
                {
                    RedPacketDic.RemovePassRedBagID(rpd.PacketId, selectIndex);
                    continue;
                }

                GameObject obj = null;
                if (m_RedBagGrid != null)
                {
                    // Existing children are reused by list index; a new cell is cloned from the
                    // template only when the list is longer than the number of children.
                    if (i < cellCount)
                    {
                        obj = m_RedBagGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        obj = NGUITools.AddChild(m_RedBagGrid.gameObject, m_RedBagItem);
                    }
                }

                if (obj != null)
                {
                    obj.SetActive(true);
                    // The cell is named after the packet id so that RefreshItem(long) can find it
                    // with FindChild.
                    obj.name = cache.RedPackets[i].PacketId.ToString();

                    // The position comes from the packet's list index. With 4 per row, a cell size
                    // of 224 by 294 and i = 5, line = 1 and column = 1, giving (224, -294). A
                    // skipped packet therefore leaves its slot empty.
                    int line = (int)(i / limitNum);
                    obj.transform.localPosition = new Vector3(width * (i % limitNum), -height * line, 0);

                    if (cache.HadPickedList != null && cache.HadPickedList.Count > 0)
                    {
                        hasPick = cache.HadPickedList.Contains(cache.RedPackets[i].PacketId);
                    }

                    RefreshItem(obj, cache.RedPackets[i], hasPick, isOpen, isFin);

                    if (!isFin)
                    {
                        // The red point is needed when a live packet that is not finished has not
                        // been picked yet. On the personal tab, the packet also has to come from
                        // another real player, not from the local role.
                        if (isOpen && !hasPick)
                        {
                            // 非个人红包
                            // 个人红包（自己发的 && 非自己抢的）
                            if (selectIndex != (int)RedPacketType.RP_Person ||
                                (selectIndex == (int)RedPacketType.RP_Person && cache.RedPackets[i].RoleData.RoleId > 0 && cache.RedPackets[i].RoleData.RoleId != Global.Data.roleData.RoleID))
                            {
                                isRedbagPoint = true;
                            }
                        }
                    }
                }
                // One packet per frame spreads the cell setup over several frames instead of doing
                // it all in one.
                yield return new WaitForEndOfFrame();
            }

            if (m_NoneLabel != null)
            {
                m_NoneLabel.gameObject.SetActive(hasRedBag);
            }
        }
        else
        {
            if (m_NoneLabel != null)
            {
                m_NoneLabel.gameObject.SetActive(true);
            }
        }

        // This runs after the whole list has been checked, so the tip reflects every live packet
        // on the tab.
        SetActivityTip(isRedbagPoint);
    }

    public void SetActivityTip(bool isRedbag)
    {
        int tipsId = 0;
        bool isRedPoitn = false;
        // Tab to tip id: world is 301 and team is 302; any other value, including the initial 0,
        // maps to personal 303.
        if (selectIndex == (int)RedPacketType.RP_World)
        {
            tipsId = 301;
            isRedPoitn = RedPacketDic.IsRedPointBtType((int)RedPacketType.RP_World);
        }
        else if (selectIndex == (int)RedPacketType.RP_Faction)
        {
            tipsId = 302;
            isRedPoitn = RedPacketDic.IsRedPointBtType((int)RedPacketType.RP_Faction);
        }
        else
        {
            tipsId = 303;
            isRedPoitn = RedPacketDic.IsRedPointBtType((int)RedPacketType.RP_Person);
        }

        bool isKuafu = Global.isKuaFuMap(-1, true);

        // The tip is shown only when a packet in the list can still be picked, RedPacketDic
        // reports a red point for the tab, and the player is not on a map for which
        // Global.isKuaFuMap returns true.
        if (isRedbag)
        {
            ActivityTipManager.SetActivityTipItemActive(tipsId, isKuafu ? false : isRedPoitn);
        }
        else
        {
            ActivityTipManager.SetActivityTipItemActive(tipsId, false);
        }
    }

    /// <summary>
    ///  刷新Item 红包是否被抢
    /// </summary>
    public void RefreshItem(long id)
    {
        if (id <= 0)
        {
            return;
        }

        // This finds the cell through the packet id name set in ShowRedBagItem. An id that has no
        // visible cell is ignored.
        Transform TT = m_RedBagGrid.transform.FindChild(id.ToString());
        if (TT != null)
        {
            bool isOpen = false;
            bool hasPick = false;
            bool isFin = false;
            RedPacketData rpd = null ;

            if (cache != null)
            {
                // All packets are scanned. Only the one with a matching id is redrawn, and if it
                // has expired since the list arrived it is removed from RedPacketDic instead.
                for (int i = 0; i < cache.RedPackets.Count; i++)
                {
                    rpd = cache.RedPackets[i];
                    if (rpd.PacketId == id)
                    {
                        isFin = rpd.HadPickedTimes >= rpd.RedPacket.PacketCount;
                        DateTime endTime = System.DateTime.Parse(cache.RedPackets[i].EndRecordPacketTime);
                        DateTime sendLineTime = System.DateTime.Parse(cache.RedPackets[i].SendPacketTime);
                        DateTime endLineTime = System.DateTime.Parse(cache.RedPackets[i].EndPacketTime);
                        DateTime nowTime = Global.GetCorrectDateTime();

                        // 当前时间在红包有效时间 之内
                        if (nowTime.Ticks >= sendLineTime.Ticks && nowTime.Ticks <= endLineTime.Ticks)
                        {
                            isOpen = true;
                        }
                        else
                        {
                            RedPacketDic.RemovePassRedBagID(rpd.PacketId, selectIndex);
                            continue;
                        }

                        if (cache.HadPickedList != null && cache.HadPickedList.Count > 0)
                        {
                            hasPick = cache.HadPickedList.Contains(cache.RedPackets[i].PacketId);
                        }

                        RefreshItem(TT.gameObject, rpd, hasPick, isOpen, isFin);
                        // The tip is recalculated with true, so the result depends only on
                        // RedPacketDic and the cross-server map check for the current tab.
                        SetActivityTip(true);
                    }
                }
            }
        }
    }

    /// <summary>
    ///    刷新ITem
    /// </summary>
    private void RefreshItem(GameObject item, RedPacketData rpd = null, bool hasPick = false, bool isOpen = false, bool isFin = false)
    {
        // The shared m_Btn* fields are pointed at this cell's children each time, so they always
        // refer to whichever cell was drawn last.
        m_BtnLabel = GetLabel(n_BtnLabel, item);
        m_BtnName = GetLabel(n_BtnName, item);
        m_BtnTip = GetLabel(n_BtnTip, item);
        m_BtnState = GetLabel(n_BtnState, item);
        m_BtnRob = GetGameObject(n_BtnRob, item);
        m_SpriteRob = GetGameObject(n_SpriteRob, item);
        NetAtlasManagerEx.SetAtlasAndSprite(m_BtnRob, "local_Atlas", "button_qiang");

        if (rpd != null)
        {
            m_BtnLabel.gameObject.SetActive(true);
            m_BtnState.gameObject.SetActive(true);
            // Texts up to 20 characters go through localization. Longer ones are cut to their
            // first 20 characters and given "...", and these are not localized; for example, a 25
            // character wish shows as 20 characters plus "...".
            m_BtnLabel.text = rpd.RedPacket.LuckyTxt.Length <= 20 ? TMLocalization.Get(rpd.RedPacket.LuckyTxt) : string.Format("{0}...", rpd.RedPacket.LuckyTxt.Substring(0, 20));
            m_BtnName.text = string.Format(TMLocalization.Get("STR_DEHONGBAO302"), TMLocalization.Get(rpd.RoleData.RoleName));
            if (isOpen)
            {
                // The state is checked in this order: expired, then no shares left, then the
                // player's own personal packet (view only), then already picked; only when none
                // applies is the rob sprite shown.
                if (isFin)
                {
                    // 抢光
                    m_BtnState.text = TMLocalization.Get("STR_YIQIANGGUANG316");
                    m_BtnTip.text = TMLocalization.Get("STR_DIANJICHAKANJILU52");
                    m_SpriteRob.SetActive(false);
                }
                else if (selectIndex == (int)RedPacketType.RP_Person && rpd.RoleData.RoleId > 0 && rpd.RoleData.RoleId == Global.Data.roleData.RoleID)
                {
                    m_BtnState.text = TMLocalization.Get("STR_CHAKAN317");
                    m_BtnTip.text = TMLocalization.Get("STR_DIANJICHAKANJILU52");
                    m_SpriteRob.SetActive(false);
                }
                else if (hasPick)
                {
                    // 已抢
                    m_BtnState.text = TMLocalization.Get("STR_YIQIANG318");
                    m_BtnTip.text = TMLocalization.Get("STR_DIANJICHAKANJILU52");
                    m_SpriteRob.SetActive(false);
                }
                else
                {
                    m_BtnState.text = string.Empty;
                    m_BtnTip.text = string.Empty;
                    m_SpriteRob.SetActive(true);
                }
            }
            else
            {
                // 过期
                m_BtnState.text = TMLocalization.Get("STR_YIGUOQI319");
                m_BtnTip.text = TMLocalization.Get("STR_DIANJICHAKANJILU52");
                m_SpriteRob.SetActive(false);
                m_BtnName.text = string.Empty;
                m_BtnLabel.gameObject.SetActive(false);
            }

            // The handler captures this rpd. The cell is redrawn on each refresh, so the latest
            // draw decides which packet the button opens, and the 0.3 second isLock check throws
            // away extra clicks.
            m_BtnRob.GetComponent<TMButton>().MouseLeftButtonUp = delegate(GameObject e)
            {
                if (!isLock)
                {
                    isLock = true;
                    GameInstance.Game.SpriteOpenHongBaoCmd(rpd.PacketId, 1);
                }
            };
        }
        else
        {
            // With no packet data the cell shows the "all taken" text and hides the rob button.
            // The other branch never turns that button back on.
            m_BtnLabel.gameObject.SetActive(false);
            m_BtnName.text = string.Empty;
            m_BtnState.text = TMLocalization.Get("STR_YIQIANGGUANG316");
            m_BtnRob.SetActive(false);
        }
    }
    #endregion

    #region 世界个人战队按钮
    private void SetSelectBtn(int index)
    {
        // Level gate from the RedBagVO config row for the tab; a missing row or a NeedLv of 0 or
        // less means no requirement.
        RedBagVO data = ConfigVO<RedBagVO>.Instance.GetData(index);
        if (data != null && data.NeedLv > 0 && Global.Data.roleData.Level < data.NeedLv)
        {
            string name = (index == (int) RedPacketType.RP_World)
                ? TMLocalization.Get("STR_SHIJIEHONGBAO47")
                : ((index == (int) RedPacketType.RP_Faction) ? TMLocalization.Get("STR_ZHANMENGHONGBAO6426") : TMLocalization.Get("STR_GERENHONGBAO48"));
            // The hint shows the required level and the tab's localized name. selectIndex stays
            // unchanged and the toggles are reset to it.
            Super.HintMainText(string.Format(TMLocalization.Get("STR_DENGJIDADAOKELING435"), Global.SetLevel(data.NeedLv), name),
                0, MainHintLogic.HintIconType.Goods);
            RefreshSelectBtn();
            return;
        }
        // Choosing the tab that is already selected sends nothing; the refresh button is the way
        // to ask for that tab again.
        if (selectIndex != index)
        {
            selectIndex = index;
            // SetParam can run before the layout has loaded; the toggles are then updated later by
            // the RefreshSelectBtn call in OnUILoadFinish.
            if (m_WorldBtn != null)
            {
                RefreshSelectBtn();
            }
            GameInstance.Game.SpriteChaXunHongBaoListCmd(selectIndex);
        }
    }


    /// <summary>
    ///    刷新选择菜单
    /// </summary>
    public void RefreshSelectBtn()
    {
        // Exactly one toggle is switched on. Sending is allowed only on the world and team tabs,
        // and the title copies the text of the first child label of the active tab's selected
        // sprite.
        if (selectIndex ==  (int) RedPacketType.RP_World)
        {
            m_WorldBtn.value = true;
            m_FightTeamBtn.value = false;
            m_PersonBtn.value = false;
            m_BtnSend.isEnabled = true;
            m_TitleLb.text = m_WorldBtn.activeSprite.transform.GetChild(0).GetComponent<UILabel>().text;
        }
        else if (selectIndex == (int) RedPacketType.RP_Faction)
        {
            m_WorldBtn.value = false;
            m_FightTeamBtn.value = true;
            m_PersonBtn.value = false;
            m_BtnSend.isEnabled = true;
            m_TitleLb.text = m_FightTeamBtn.activeSprite.transform.GetChild(0).GetComponent<UILabel>().text;
        }
        else
        {
            m_WorldBtn.value = false;
            m_FightTeamBtn.value = false;
            m_PersonBtn.value = true;
            m_BtnSend.isEnabled = false;
            m_TitleLb.text = m_PersonBtn.activeSprite.transform.GetChild(0).GetComponent<UILabel>().text;
        }

        RedBagVO data = ConfigVO<RedBagVO>.Instance.GetData(selectIndex);
        // When the tab has a level requirement, ShowLabel shows it with the title text; otherwise
        // ShowLabel is hidden.
        if (data != null && data.NeedLv > 0)
        {
            m_ShowLabel.text = string.Format(TMLocalization.Get("STR_DENGJIDADAOKELING435"), Global.SetLevel(data.NeedLv), m_TitleLb.text);
            m_ShowLabel.gameObject.SetActive(true);
        }
        else
        {
            m_ShowLabel.gameObject.SetActive(false);
        }
    }
    #endregion
}
