/*
 * Runs the wedding party window, which shows either three selectable party tiers or, when
 * WeddingPartyManager.TakePartWeddingPartyType is set, only the party the player has joined. Tabs
 * built in InitTab report clicks to OnClickTabCallBack. That calls RefreshUI, which fills the
 * name, description, reward icons, time windows and picture for the chosen tier and sends the
 * server query for that tier. RefreshUI leaves the reservation button and cost area hidden; the
 * public RefreshRightBottomArenaInfo fills them, and RefreshTakePartWeddingPartyRemainNum fills
 * the join count. A per-second tick from Update drives the countdown, and Close clears both the
 * window's fields and the reservation data held in WeddingPartyManager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class WeddingPartyUILogic : TMUIBase
{

    #region UI
    protected const string n_closeBtn = "closeBtn";
    protected const string n_rightBottomBtn = "rightBottomBtn";
    protected const string n_costMoneyTypeSprite = "costMoneyTypeSprite";
    protected const string n_weddingPartyName = "weddingPartyName";
    protected const string n_canJoinNumValue = "canJoinNumValue";
    protected const string n_desLabel = "desLabel";
    protected const string n_leftBottomTimeDes1 = "leftBottomTimeDes1";
    protected const string n_leftBottomTimeDes2 = "leftBottomTimeDes2";
    protected const string n_leftBottomTimeValue1 = "leftBottomTimeValue1";
    protected const string n_leftBottomTimeValue2 = "leftBottomTimeValue2";
    protected const string n_costLabel = "costLabel";
    protected const string n_rightBottomBtnLabel = "rightBottomBtnLabel";
    protected const string n_weddingPartyOpenAndEndTime = "weddingPartyOpenAndEndTime";
    protected const string n_rightTexture = "rightTexture";
    protected const string n_desArena = "desArena";
    protected const string n_haoHuaRewardArena = "haoHuaRewardArena";
    protected const string n_rewardArena = "rewardArena";
    protected const string n_costMoneyObj = "costMoneyObj";
    protected const string n_noYuDingDes = "noYuDingDes";
    protected const string n_tabGrid = "tabGrid";
    protected const string n_rewardGrid = "rewardGrid";
    protected const string n_haoHuaRewardGrid = "haoHuaRewardGrid";
    protected const string n_desScrollView = "desScrollView";
    protected const string n_rewardScrollView = "rewardScrollView";

    protected TMButton m_closeBtn;
    protected TMButton m_rightBottomBtn;
    protected UISprite m_costMoneyTypeSprite;
    protected UILabel m_weddingPartyName;
    protected UILabel m_canJoinNumValue;
    protected UILabel m_desLabel;
    protected UILabel m_leftBottomTimeDes1;
    protected UILabel m_leftBottomTimeDes2;
    protected UILabel m_leftBottomTimeValue1;
    protected UILabel m_leftBottomTimeValue2;
    protected UILabel m_costLabel;
    protected UILabel m_rightBottomBtnLabel;
    protected UILabel m_weddingPartyOpenAndEndTime;
    protected UITexture m_rightTexture;
    protected GameObject m_desArena;
    protected GameObject m_haoHuaRewardArena;
    protected GameObject m_rewardArena;
    protected GameObject m_costMoneyObj;
    protected GameObject m_noYuDingDes;
    protected UIGrid m_tabGrid;
    protected UIGrid m_rewardGrid;
    protected UIGrid m_haoHuaRewardGrid;
    protected UIScrollView m_desScrollView;
    protected UIScrollView m_rewardScrollView;
    #endregion
    /// <summary>
    /// Network image component on the right texture; RefreshUI sets its URL to the picture for the
    /// current tier.
    /// </summary>
    private ShowNetImage m_rightTextureNetImage;
    /// <summary>
    /// Tab currently highlighted; it is null until the first tab callback, so the first click
    /// always goes through.
    /// </summary>
    private WeddingPartyUITabItem m_selectedTabItem;
    /// <summary>
    /// Tier whose data is on screen; the button handler and the countdown reload read it.
    /// </summary>
    private WeddingPartyType m_curWeddingPartyType;
    /// <summary>
    /// Countdown in seconds; UpdateRemainTimeDisplay lowers it by one per tick and stops at zero
    /// unless it reloads a new value.
    /// </summary>
    private int m_weddingPartyRemainTime;
    /// <summary>
    /// Whether the counted-down party has already started; when true the countdown text is left as
    /// is and reaching zero closes the window.
    /// </summary>
    private bool m_weddingPartyIsOpen;

    /// <summary>
    /// Seconds accumulated by Update since the last countdown tick.
    /// </summary>
    private float m_remainTimeCheckTime = 0;
    /// <summary>
    /// Gates the countdown in Update; RefreshUI clears it and RefreshRightBottomArenaInfo sets it
    /// when a countdown should run.
    /// </summary>
    private bool m_isCheckRemainTime = false;
    private StringBuilder m_remainTimeStringBuilder = new StringBuilder();
    /// <summary>
    /// Holds the negation of IsCanYuDingTime, so true means the reservation window is not open; the
    /// click handler pairs it with m_isOver to pick a hint.
    /// </summary>
    private bool m_isYuDingTime = true;//是否已过预定时间
    private bool m_isOver;//是否结婚过
    /// <summary>
    /// Only OnrightBottomBtnClick reads this flag; when false a click just shows a hint and
    /// returns.
    /// </summary>
    private bool yudingBtnIsisEnabled = true;//是否可以点击预定按钮，默认可以
	/// <summary>
	/// Set when another tier is already reserved; the click handler then shows the already-reserved
	/// hint.
	/// </summary>
	private bool isYuDing = false;//是否预定结婚
	public WeddingPartyUILogic() {
		
	}
    #region 界面相关
    /// <summary>
    /// The luxury layout raises the description area by 20 units (138 to 158) and lowers the reward
    /// area by 50 (0 to -50), which makes room for the luxury-only reward list; the other tiers use
    /// the normal positions.
    /// </summary>
    private Vector3 m_normalDesArenaPos = new Vector3(-210, 138, 0);
    private Vector3 m_haoHuaDesArenaPos = new Vector3(-210, 158, 0);
    private Vector3 m_normalRewardArenaPos = new Vector3(0, 0, 0);
    private Vector3 m_haoHuaRewardArenaPos = new Vector3(0, -50, 0);
    /// <summary>
    /// 获得该UI的枚举类型
    /// </summary>
    /// <returns>枚举类型</returns>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_WeddingParty;
    }

    /// <summary>
    /// 界面类型为窗口，即需要特殊处理，不受父类UIWindowTool的控制。
    /// </summary>
    /// <returns>窗口级别用到时候才定义</returns>
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }
    public override void Open()
    {
        //确定界面类型是UIWindow还是UIDialog，并只能打开一个UIWindow。
        //这里判断传入参数是否是当前对话框。
        if (isOpen())
        {
            //这里执行关闭，否则没有动画效果。
            Close();
        }

        base.Open();

        // Base open runs first, then the prefab is loaded from UIConst.UI_WeddingParty_Path before
        // the form is shown.
        LoadUIByPath(UIConst.UI_WeddingParty_Path);

        OpenForm();
    }
    public override void Close()
    {
        // Stops coroutines running on the panel, if there is one, before its children are cleared.
        if (aTmUIPanel != null) aTmUIPanel.StopAllCoroutines();

        // Removing the tab items lets the next open rebuild them from scratch in InitTab.
        m_tabGrid.Clear();
        m_weddingPartyIsOpen = false;
        m_weddingPartyRemainTime = 0;
        m_remainTimeStringBuilder.Length = 0;
        m_remainTimeCheckTime = 0;
        // These manager fields are shared state: after the reset, the next open sees
        // TakePartWeddingPartyType as None and shows the tier tabs again, unless other code sets
        // it first.
        WeddingPartyManager.YuDingManRoleId = 0;
        WeddingPartyManager.YuDingWoManRoleId = 0;

        WeddingPartyManager.TakePartWeddingPartyType = WeddingPartyType.None;

        base.Close();
    }
    /// <summary>
    /// Binds each named child to its field; a failed load closes the window with nothing bound, so
    /// every later step that uses these fields depends on success here.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            Close();

            return;
        }

        m_closeBtn = GetTMButton(n_closeBtn);
        m_rightBottomBtn = GetTMButton(n_rightBottomBtn);
        m_costMoneyTypeSprite = GetSprite(n_costMoneyTypeSprite);
        m_weddingPartyName = GetLabel(n_weddingPartyName);
        m_canJoinNumValue = GetLabel(n_canJoinNumValue);
        m_desLabel = GetLabel(n_desLabel);
        m_leftBottomTimeDes1 = GetLabel(n_leftBottomTimeDes1);
        m_leftBottomTimeDes2 = GetLabel(n_leftBottomTimeDes2);
        m_leftBottomTimeValue1 = GetLabel(n_leftBottomTimeValue1);
        m_leftBottomTimeValue2 = GetLabel(n_leftBottomTimeValue2);
        m_costLabel = GetLabel(n_costLabel);
        m_rightBottomBtnLabel = GetLabel(n_rightBottomBtnLabel);
        m_weddingPartyOpenAndEndTime = GetLabel(n_weddingPartyOpenAndEndTime);
        m_rightTexture = GetUITexture(n_rightTexture);
        m_rightTextureNetImage = m_rightTexture.GetComponent<ShowNetImage>();
        m_desArena = GetGameObject(n_desArena);
        m_haoHuaRewardArena = GetGameObject(n_haoHuaRewardArena);
        m_rewardArena = GetGameObject(n_rewardArena);
        m_costMoneyObj = GetGameObject(n_costMoneyObj);
        m_noYuDingDes = GetGameObject(n_noYuDingDes);
        m_tabGrid = GetGrid(n_tabGrid);
        m_rewardGrid = GetGrid(n_rewardGrid);
        m_haoHuaRewardGrid = GetGrid(n_haoHuaRewardGrid);
        m_desScrollView = GetUIScrollView(n_desScrollView);
        m_rewardScrollView = GetUIScrollView(n_rewardScrollView);
        

    }

    /// <summary>
    /// Adjusts the loaded prefab in code: both background sprites are stretched to height 665, the
    /// bottom sprite, cost object and button are moved, and the button target is widened to 340
    /// with pixel snapping off.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_canJoinNumValue.transform.parent.Find("backgroundSprite").GetComponent<UISprite>().height = 665;
        m_canJoinNumValue.transform.parent.Find("backgroundSprite/background (1)").GetComponent<UISprite>().height = 665;

        m_canJoinNumValue.transform.parent.Find("Sprite/bottomSprite").localPosition = new Vector3(3.3f, -309.2f, 0);
        m_costMoneyObj.transform.localPosition = new Vector3(0, -247, 0);
        m_rightBottomBtn.transform.localPosition = new Vector3(310, -244, 0);
        m_rightBottomBtn.pixelSnap = false;
        m_rightBottomBtn.target.width = 340;
        // For the en and ina languages the luxury reward rows are laid out with a cell height of
        // 60.
        if (TMLocalization.CurLanguage == "en" || TMLocalization.CurLanguage == "ina")
        {
            m_haoHuaRewardGrid.cellHeight = 60;
        }
    }

    /// <summary>
    /// Builds the tabs or the joined-party view, then wires the close and reserve/go buttons; both
    /// steps use fields bound in InitializeComponent.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {

        InitTab();
        m_closeBtn.MouseLeftButtonUp = OncloseBtnClick;
        m_rightBottomBtn.MouseLeftButtonUp = OnrightBottomBtnClick;
    }

    private void InitTab()
    {
        // In joined mode no tabs are created and RefreshUI runs at once with
        // isTakePartWeddingParty true. Otherwise one tab is made for each of LUXURY, RICH and
        // NORMAL in that order, with tabNameStrs matched by index. Only the first (luxury) tab is
        // created toggled on.
        if (WeddingPartyManager.TakePartWeddingPartyType != WeddingPartyType.None)
        {
            RefreshUI(WeddingPartyManager.TakePartWeddingPartyType, true);
            return;
        }
        GameObject tabItem = null;
        GameObject weddingPartyUITabItem = Resources.Load("MU2Prefabs/NewUI/WeddingPartyUI/WeddingPartyUITabItem") as GameObject;
        WeddingPartyType[] weddingPartyTabTypes = new WeddingPartyType[] { WeddingPartyType.LUXURY, WeddingPartyType.RICH, WeddingPartyType.NORMAL };
        string[] tabNameStrs = new string[] {TMLocalization.Get("STR_WeddingParty_HaoHuaWeddingPartyTabName"),TMLocalization.Get("STR_WeddingParty_FengShengWeddingPartyTabName"),TMLocalization.Get("STR_WeddingParty_PuTongWeddingPartyTabName") };
        for (int i = 0; i < weddingPartyTabTypes.Length; ++i)
        {
            tabItem = NGUITools.AddChild(m_tabGrid.gameObject, weddingPartyUITabItem);
            WeddingPartyUITabItem tabLogic = new WeddingPartyUITabItem();
            tabLogic.Init(tabItem, weddingPartyTabTypes[i], tabNameStrs[i], OnClickTabCallBack, i == 0);    
        }
        // Asks the grid to lay out the new tabs on its next update.
        m_tabGrid.repositionNow = true;

    }

    /// <summary>
    /// A click on the tab already selected is ignored. Otherwise the old tab's mask is hidden, the
    /// new one is highlighted and the view is rebuilt for its tier. Outside joined mode this is the
    /// only path into RefreshUI.
    /// </summary>
    private void OnClickTabCallBack(WeddingPartyUITabItem obj)
    {

        if (m_selectedTabItem != null)
        {
            if (m_selectedTabItem == obj) return;
            m_selectedTabItem.SetSelected(false);
        }
        m_selectedTabItem = obj;
        m_selectedTabItem.SetSelected(true);

        RefreshUI(m_selectedTabItem.GetTabType());
    }
    /// <summary>
    /// 更新显示
    /// </summary>
    /// <param name="selectedType"></param>
    /// <param name="isTakePartWeddingParty">已参加的婚礼刷新</param>
    private void RefreshUI(WeddingPartyType selectedType,bool isTakePartWeddingParty = false)
    {
        // Hides the button, cost and hint until RefreshRightBottomArenaInfo fills them for the new
        // tier.
        InitRightBottomArenaState();
        
        // Stops any countdown left from the previous tier; it restarts only when
        // RefreshRightBottomArenaInfo turns it back on.
        m_remainTimeCheckTime = 0;
        m_isCheckRemainTime = false;
        m_curWeddingPartyType = selectedType;
        // Asks the server about this tier; in joined mode it also asks for the player's join
        // count.
        WeddingPartyManager.SEND_CMD_SPR_MARRY_PARTY_CAN_CREATE_LUXURYPARTY((int)m_curWeddingPartyType);
        if(isTakePartWeddingParty) WeddingPartyManager.SEND_CMD_SPR_MARRY_PARTY_PLAYER_JOINNUM();
        string desStr = string.Empty;
        string weddingPartyName = string.Empty;
        // Base folder for the tier picture; the switch appends the tier's file name, so LUXURY
        // gives this folder plus HaoHua.png.
        string weddingPartyTypeImageNetPath = "NetImages/GameRes/MU2ImagesNew/WeddingPartyNetImages/";
        Vector3 dearenaPos = m_normalDesArenaPos;
        Vector3 rewardArenaPos = m_normalRewardArenaPos;

        // The luxury-only reward list shows only for the LUXURY tab outside joined mode.
        NGUITools.SetActive(m_haoHuaRewardArena, !isTakePartWeddingParty && m_curWeddingPartyType == WeddingPartyType.LUXURY);

        // A tier not listed here keeps empty texts, the bare folder path and the normal positions.
        switch (m_curWeddingPartyType)
        {
            case WeddingPartyType.NORMAL:
                weddingPartyTypeImageNetPath += "PuTong.png";
                desStr = TMLocalization.Get("STR_WeddingParty_PuTongDes");
                weddingPartyName = TMLocalization.Get("STR_WeddingParty_PuTongWeddingPartyName");
                break;
            case WeddingPartyType.RICH:
                weddingPartyTypeImageNetPath += "FengSheng.png";
                desStr = TMLocalization.Get("STR_WeddingParty_FengShengDes");
                weddingPartyName = TMLocalization.Get("STR_WeddingParty_FengShengWeddingPartyName");
                break;
            case WeddingPartyType.LUXURY:
                weddingPartyTypeImageNetPath += "HaoHua.png";
                dearenaPos = m_haoHuaDesArenaPos;
                rewardArenaPos = m_haoHuaRewardArenaPos;
                desStr = TMLocalization.Get("STR_WeddingParty_HaoHuaDes");
                weddingPartyName = TMLocalization.Get("STR_WeddingParty_HaoHuaWeddingPartyName");
                // The luxury list is cleared before it is refilled, so switching back to this tab
                // does not duplicate its rows.
                m_haoHuaRewardGrid.Clear();
                InitHaoHuaRewardArena();
                
                break;
        }
        WeddingReceptionVO weddingReceptionVO = WeddingPartyManager.GetWeddingPartyVO((int)m_curWeddingPartyType);
        // Joined mode replaces the tier's name and description with the joined-party texts and
        // blanks the count, which RefreshTakePartWeddingPartyRemainNum can fill later.
        if (isTakePartWeddingParty)
        {
            m_canJoinNumValue.text = string.Empty;
            weddingPartyName = TMLocalization.Get("STR_WeddingParty_TakePartName");
            desStr = TMLocalization.Get("STR_WeddingParty_JoinDes");
        }
        else
        {
            // In the tier view the count shows the tier's TotalParticipation.
            m_canJoinNumValue.text = weddingReceptionVO.TotalParticipation.ToString();
        }
       
        m_weddingPartyName.text = weddingPartyName;
        m_desLabel.text = desStr;
        m_desScrollView.ResetPosition();
        m_desArena.transform.localPosition = dearenaPos;
        m_rewardArena.transform.localPosition = rewardArenaPos;
        // Reward icons come from the tier's own reward string, or from the joined-party reward
        // string in joined mode.
        InitNormalReward( !isTakePartWeddingParty  ? weddingReceptionVO.GetWeddingpartyRewardString() : weddingReceptionVO.GetTakePartRewardString());
        InitLeftBottomTimeDes(weddingReceptionVO, isTakePartWeddingParty);
        m_rightTextureNetImage.URL = weddingPartyTypeImageNetPath;
    }

    private void InitHaoHuaRewardArena()
    {
        // Each '|'-separated segment of the localized text becomes one row, and a null or empty
        // text adds none; for example a text of 'A|B' gives two rows labelled A and B.
        string weddingPartyHaoHuaRewardStr = TMLocalization.Get("STR_WeddingParty_HaoHuaZhuanShuDes");
        if (!string.IsNullOrEmpty(weddingPartyHaoHuaRewardStr))
        {
            GameObject haoHuaDesItem = null;
            GameObject weddingPartyUIHaoHuaRewardItem = Resources.Load("MU2Prefabs/NewUI/WeddingPartyUI/WeddingPartyUIHaoHuaRewardItem") as GameObject;
            string[] haoHuaRewardArr = weddingPartyHaoHuaRewardStr.Split('|');
            for (int i = 0; i < haoHuaRewardArr.Length; ++i)
            {
                haoHuaDesItem = NGUITools.AddChild(m_haoHuaRewardGrid.gameObject, weddingPartyUIHaoHuaRewardItem);
                WeddingPartyUIHaoHuaRewardItem haoHuaRewardLogic = new WeddingPartyUIHaoHuaRewardItem();
                haoHuaRewardLogic.Init(haoHuaDesItem, haoHuaRewardArr[i]);      
            }  
            m_haoHuaRewardGrid.repositionNow = true;

        }
    }

    private void InitNormalReward(string rewardStr)
    {
        // Player's occupation, used to hide rewards meant for other occupations.
        Occupation curOccupation = (Occupation)Global.Data.roleData.Occupation;
        // Old icons are removed first, so an empty reward string leaves the grid empty.
        m_rewardGrid.Clear();
        if (!string.IsNullOrEmpty(rewardStr))
        {
                
            GoodVO goodVO;
            UIDragScrollView drag;
            string[] rewardStrArr = rewardStr.Split('|');
            for (int i = 0; i < rewardStrArr.Length; ++i)
            {
                // Each '|' segment is parsed into goods data; goods ids with no config entry are
                // skipped.
                GoodsData goodsData = GoodsManager.Parse(rewardStrArr[i], false);
                goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                if (goodVO == null)
                {
                    continue;
                }

                // A reward tied to an occupation is skipped unless it matches the player's; None
                // and MaxOccupation count as no restriction.
                if (goodVO.ToOccupation != Occupation.None && goodVO.ToOccupation != Occupation.MaxOccupation && curOccupation != goodVO.ToOccupation) continue;
                // The count is set to 0 before the icon is built from this data.
                goodsData.GCount = 0;
                GoodsIcon goodsIcon = GetGoodsIcon(goodsData);
                // The icon needs a UIDragScrollView so that dragging on it scrolls the reward
                // list; one is added only when it is missing.
                drag = goodsIcon.gameObject.GetComponent<UIDragScrollView>();
                if (drag == null)
                {
                    goodsIcon.gameObject.AddComponent<UIDragScrollView>();
                }
                goodsIcon.SetPartent(m_rewardGrid.transform);
                // goodsData and goodsIcon are declared inside the loop, so each click handler
                // shows the tip for its own item.
                goodsIcon.OnMouseButtonUp = s =>
                {
                    TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodsData, true, null, true);
                };
                
            }
            m_rewardGrid.repositionNow = true;
        }
        // The scroll view is reset even when no rewards were added.
        m_rewardScrollView.ResetPosition();
    }

    private void InitLeftBottomTimeDes(WeddingReceptionVO weddingReceptionVO,bool isTakePartWeddingParty = false)
    {
        StringBuilder stringBuilder = new StringBuilder();
        // Each time string is cut to its first two ':' parts, so '20:30:00' becomes '20:30'; every
        // string needs at least one ':' or the index [1] fails.
        string[] preReceptionStartTimeStrArr = weddingReceptionVO.OtherStartTime.Split(':');
        stringBuilder.Append(preReceptionStartTimeStrArr[0]);
        stringBuilder.Append(":");
        stringBuilder.Append(preReceptionStartTimeStrArr[1]);
        string preReceptionStartTimeStr = stringBuilder.ToString();
        stringBuilder.Length = 0;
        string[] preReceptionEndTimeStrArr = weddingReceptionVO.OtherEndTime.Split(':');
        stringBuilder.Append(preReceptionEndTimeStrArr[0]);
        stringBuilder.Append(":");
        stringBuilder.Append(preReceptionEndTimeStrArr[1]);
        string preReceptionEndTimeStr = stringBuilder.ToString();
        stringBuilder.Length = 0;
        // Joined mode uses only the first line: a header chosen by the tier ID (3 selects the
        // HaoHua header, any other ID the shared one) and the Other start-end range, with the
        // second line blanked.
        if (isTakePartWeddingParty)
        {
            m_leftBottomTimeDes1.text = weddingReceptionVO.ID != 3 ? TMLocalization.Get("STR_WeddingParty_OtherWeddingPartyDes1") : TMLocalization.Get("STR_WeddingParty_HaoHuaWeddingPartyDes1");
            m_leftBottomTimeValue1.text = string.Format(TMLocalization.Get("STR_WeddingParty_BaoMingTimeValue"), preReceptionStartTimeStr, preReceptionEndTimeStr);
            m_leftBottomTimeDes2.text = string.Empty;
            m_leftBottomTimeValue2.text = string.Empty;
        }
        else
        {
            // In the tier view the first line shows the registration window and the second line
            // shows the Other start-end range under the JuBan heading.
            m_leftBottomTimeDes1.text = TMLocalization.Get("STR_WeddingParty_BaoMingTimeDes");
            m_leftBottomTimeDes2.text = TMLocalization.Get("STR_WeddingParty_JuBanTimeDes");
            m_leftBottomTimeValue2.text = string.Format(TMLocalization.Get("STR_WeddingParty_JuBanTimeValue"), preReceptionStartTimeStr, preReceptionEndTimeStr);

            string[] signUpWeddingStartTimeStrArr = weddingReceptionVO.RegistrationStartTime.Split(':');
            stringBuilder.Append(signUpWeddingStartTimeStrArr[0]);
            stringBuilder.Append(":");
            stringBuilder.Append(signUpWeddingStartTimeStrArr[1]);
            string signUpWeddingStartTimeStr = stringBuilder.ToString();
            stringBuilder.Length = 0;
            string[] signUpWeddingEndTimeStrArr = weddingReceptionVO.RegistrationEndTime.Split(':');
            stringBuilder.Append(signUpWeddingEndTimeStrArr[0]);
            stringBuilder.Append(":");
            stringBuilder.Append(signUpWeddingEndTimeStrArr[1]);
            string signUpWeddingEndTimeStr = stringBuilder.ToString();
            stringBuilder.Length = 0;
            m_leftBottomTimeValue1.text = string.Format(TMLocalization.Get("STR_WeddingParty_BaoMingTimeValue"), signUpWeddingStartTimeStr, signUpWeddingEndTimeStr);
        }

    }

    /// <summary>
    /// Hides the hint, cost and button and blanks the open/end text; callers then show only the
    /// parts that apply.
    /// </summary>
    private void InitRightBottomArenaState()
    {
        NGUITools.SetActive(m_noYuDingDes,false);
        NGUITools.SetActive(m_costMoneyObj, false);
        NGUITools.SetActive(m_rightBottomBtn.gameObject, false);
        m_weddingPartyOpenAndEndTime.text = string.Empty;
    }

    public void RefreshRightBottomArenaInfo(bool isYuDingMsgReturn = false)
    {
        InitRightBottomArenaState();
        
        // Joined mode is any TakePartWeddingPartyType above None.
        bool isTakePartInWeddingParty = WeddingPartyManager.TakePartWeddingPartyType > WeddingPartyType.None;
        
        if (isTakePartInWeddingParty)
        {
            //已经参加婚礼
            m_weddingPartyIsOpen = WeddingPartyManager.GetWeddingPartyIsStart(WeddingPartyManager.TakePartWeddingPartyType);
            // Starts the per-second countdown from whatever m_weddingPartyRemainTime holds, hides
            // the open/end text and turns the button into the enabled go button.
            m_isCheckRemainTime = true;
            UpdateRemainTimeDisplay();
            NGUITools.SetActive(m_weddingPartyOpenAndEndTime.gameObject, false);
            NGUITools.SetActive(m_rightBottomBtn.gameObject, true);
            m_rightBottomBtnLabel.text = TMLocalization.Get("STR_WeddingParty_QianWangBtnDes");      
            yudingBtnIsisEnabled = true;

        }
        else
        {
            //没有参加婚礼
            WeddingReceptionVO vo = WeddingPartyManager.GetWeddingPartyVO((int)m_curWeddingPartyType);
            // The reservation window and whether the player is already wed decide the state.
            // Outside the window and already wed gives a disabled reserve button and stops here.
            // Outside the window but not wed falls through to the same checks as inside it.
            bool isYudingTime = WeddingPartyManager.IsCanYuDingTime((int)m_curWeddingPartyType);
            bool isOver = WeddingPartyManager.GetWeddingPartyIsOver(m_curWeddingPartyType);
            m_isYuDingTime = !isYudingTime;
            m_isOver = isOver;
            if (!isYudingTime)
            {
                //已经过了预定时间
                if (isOver)
                {
                    //已经结婚过，显示预定按钮并置灰
                    SetYuDingBtnAndCostDisplay(false);
                    return;
                }
				
            }
            //在预定时间内||过了预定时间但未结婚
            if (WeddingPartyManager.isYuDingWeddingParty())
            {
                //已预定结婚
                WeddingPartyType juXingWeddingPartyType = (WeddingPartyType)WeddingPartyManager.GetJuXingWeddingPartyType();
                // If the reserved tier is the one on screen, the countdown to its start runs and
                // the button stays hidden.
                if (juXingWeddingPartyType == m_curWeddingPartyType)
                {
                    //显示已经结婚的婚礼
                    m_weddingPartyIsOpen = WeddingPartyManager.GetWeddingPartyIsStart(juXingWeddingPartyType);
                    m_weddingPartyRemainTime = WeddingPartyManager.GetWeddingPartyRemainTime(juXingWeddingPartyType);
                    m_isCheckRemainTime = true;
                    UpdateRemainTimeDisplay();
                }
                else
                {
                    int yuDingManRoleId = WeddingPartyManager.YuDingManRoleId;
                    int yuDingWoManRoleId = WeddingPartyManager.YuDingWoManRoleId;
                    // For another tier, LUXURY with both reservation ids above zero shows the hint
                    // object instead of the button. Any other case sets isYuDing and shows the
                    // reserve button and cost with the button disabled.
                    if (m_curWeddingPartyType == WeddingPartyType.LUXURY && yuDingManRoleId > 0 && yuDingWoManRoleId > 0)
                    {
                        //有人预定了豪华婚礼
                        NGUITools.SetActive(m_noYuDingDes, true);
                    }
                    else
                    {
					    isYuDing = true;
                        //已预定结婚，且不是结婚婚礼，显示预定按钮和费用并置灰
                        SetYuDingBtnAndCostDisplay(false);
                    }
                }
                // This return keeps the reserved case out of the unreserved checks below.
                return;
            }
            //未预定结婚
            int manRoleId = WeddingPartyManager.YuDingManRoleId;
            int womanRoleId = WeddingPartyManager.YuDingWoManRoleId;
            // With no reservation yet, the LUXURY tab with both ids above zero shows the hint;
            // every other case shows the enabled reserve button with its cost.
            if(manRoleId > 0 && womanRoleId > 0 && m_curWeddingPartyType == WeddingPartyType.LUXURY)
            {
                NGUITools.SetActive(m_noYuDingDes, true);
            }
            else
            {           
                //显示预定按钮和费用并可点击
                SetYuDingBtnAndCostDisplay(true);
            }
        }
        
    }

    /// <summary>
    /// The parameter shadows the field of the same name, hence this.; the cost icon and amount come
    /// from the current tier's CostType and CostNum. The flag changes only what a click does, not
    /// how the button looks here.
    /// </summary>
    private void SetYuDingBtnAndCostDisplay(bool yudingBtnIsisEnabled)
    {
        NGUITools.SetActive(m_costMoneyObj, true);
        NGUITools.SetActive(m_rightBottomBtn.gameObject, true);
        this.yudingBtnIsisEnabled = yudingBtnIsisEnabled;
        WeddingReceptionVO weddingReceptionVO = WeddingPartyManager.GetWeddingPartyVO((int)m_curWeddingPartyType);
        m_costMoneyTypeSprite.spriteName = UIHelper.GetCurrencyAtlasSpriteName(weddingReceptionVO.CostType);
        m_costLabel.text = weddingReceptionVO.CostNum.ToString();
        m_rightBottomBtnLabel.text = TMLocalization.Get("STR_WeddingParty_YuDingWeddingPartyBtnDes");     
    }
    public void RefreshTakePartWeddingPartyRemainNum(int dayJoinNum)
    {
        // Remaining joins equal the HunYanUseMaxNum system parameter minus dayJoinNum; for example
        // a parameter of 5 and 2 joins shows 3.
        int yueRenJinShu = ConfigSystemParam.GetSystemParamIntNumByName("HunYanUseMaxNum");
        int surplusJoinNum = yueRenJinShu - dayJoinNum;
        m_canJoinNumValue.text = surplusJoinNum.ToString();
    }

    private void OncloseBtnClick(GameObject go)
    {
        Close();
    }

    private void OnrightBottomBtnClick(GameObject go)
    {
        // The forbidden-feature check runs first, before any of the window's own state is looked
        // at.
        if (Global.IsForbidFun(84))
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));//功能尚未开启，敬请期待
            return;
        }

        // A disabled button only gives hints. It shows the out-of-window hint when outside the
        // window and already wed, and the already-reserved hint when isYuDing is set; both can
        // show, or neither.
        if (!yudingBtnIsisEnabled) 
        {
            if (m_isYuDingTime && m_isOver)
            {
                Super.HintMainText(TMLocalization.Get("STR_BUZAIYUDINGSHIJIAN469"));//不在预定时间内
            }
			if (isYuDing) {
				Super.HintMainText(TMLocalization.Get("STR_YIJINGYUDINGGUOHUN470"));//已经预定结婚
			}
            return;
        } 
        // In joined mode the button sends the player toward the party NPC for the current tier and
        // then closes the window.
        if (WeddingPartyManager.TakePartWeddingPartyType > WeddingPartyType.None)
        {
            //已经参加婚礼
            if (m_curWeddingPartyType > WeddingPartyType.None)
            {
                WeddingPartyManager.AutoFindingNpcPoint(m_curWeddingPartyType);
            }
            Close();
        }
        else
        {
            //没有参加婚礼
            if (!WeddingPartyManager.IsCanYuDingTime((int)m_curWeddingPartyType))
            {
                Super.HintMainText(TMLocalization.Get("STR_WeddingParty_NoYuDingTimeTip"));
                return;
            }
            WeddingReceptionVO weddingReceptionVO = WeddingPartyManager.GetWeddingPartyVO((int)m_curWeddingPartyType);
            long roleOwnNum = Global.GetRoleOwnNumByMoneyType(weddingReceptionVO.CostType);
            // For example, a CostNum of 500 with 300 owned shows the not-enough tip and opens a
            // guide window.
            if (roleOwnNum < weddingReceptionVO.CostNum)
            {
                UIHelper.MoneyNotEnoughTip(weddingReceptionVO.CostType);
                BaodianUILogic.GuideType guideType = BaodianUILogic.GuideType.NeedJinbi;
                // CostType 1 or 8, 50, and 40 each map to a guide type; any other value logs an
                // error and returns without a guide window.
                switch (weddingReceptionVO.CostType)
                {
                    case 1:
                    case 8:
                        guideType = BaodianUILogic.GuideType.NeedJinbi;
                        break;
                    case 50:
                        guideType = BaodianUILogic.GuideType.NeedBindZuanShi;
                        break;
                    case 40:
                        guideType = BaodianUILogic.GuideType.NeedYuanBao;
                        break;
                    default:
                        MUDebug.LogError("没有处理当前消费类型 = " + weddingReceptionVO.CostType);
                        return;
                }
                Super.ShowGuideWindow(guideType, null);
                return;
            }
            // With enough currency a confirmation box names the cost, the currency and the tier;
            // only confirming sends the create request for the current tier.
            DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_WeddingParty_XiaoFeiZuanShiTiShi"), weddingReceptionVO.CostNum, UIHelper.GetMoneyName(weddingReceptionVO.CostType), WeddingPartyManager.GetWeddingPartyName(m_curWeddingPartyType)), delegate (GameObject s1)
            {
                SEND_CMD_SPR_MARRY_PARTY_CREATE();
            }, null);

        }
    }


    private void SEND_CMD_SPR_MARRY_PARTY_CREATE()
    {
        WeddingPartyManager.SEND_CMD_SPR_MARRY_PARTY_CREATE((int)m_curWeddingPartyType);
    }

    private void UpdateRemainTimeDisplay()
    {
        // Nothing happens once the countdown is at zero or below.
        if (m_weddingPartyRemainTime > 0)
        {		
            // The decrement comes before formatting, so the text shows the time left after this
            // tick.
            --m_weddingPartyRemainTime;

            // Days are dropped by the modulo. Hours and minutes appear only when non-zero, and
            // seconds always have two digits. For example, 65 becomes 64 and shows 01:04, and 3725
            // becomes 3724 and shows 01:02:04.
            int hourNum = (m_weddingPartyRemainTime % (60 * 60 * 24)) / (60 * 60);
            int minuNum = (m_weddingPartyRemainTime % (60 * 60)) / 60;
            int miaoNum = (m_weddingPartyRemainTime % 60);
            m_remainTimeStringBuilder.Remove(0, m_remainTimeStringBuilder.Length);
            if (hourNum > 0)
            {
                if (hourNum < 10)
                {
                    m_remainTimeStringBuilder.Append("0");
                }
                m_remainTimeStringBuilder.Append(hourNum);
                m_remainTimeStringBuilder.Append(":");
            }
            if (minuNum > 0)
            {
                if (minuNum < 10)
                {
                    m_remainTimeStringBuilder.Append("0");
                }
                m_remainTimeStringBuilder.Append(minuNum);
                m_remainTimeStringBuilder.Append(":");
            }
            if (miaoNum >= 10)
            {
                m_remainTimeStringBuilder.Append(miaoNum);
            }
            else
            {
                m_remainTimeStringBuilder.Append("0");
                m_remainTimeStringBuilder.Append(miaoNum);
            }
            // Text is written only while the party has not started.
            if (m_weddingPartyIsOpen)
            {
            }
            else
            {
                m_weddingPartyOpenAndEndTime.text = string.Format(TMLocalization.Get("STR_WeddingParty_WeddingPartyOpenTimeDes"), m_remainTimeStringBuilder.ToString());
            }

            // At zero, a started party closes the window; otherwise the start flag and remaining
            // time are reloaded for the current tier, which can start the countdown again.
            if (m_weddingPartyRemainTime <= 0)
            {
                if (m_weddingPartyIsOpen)
                {
                    //结婚时间到
                    OncloseBtnClick(null);
                }
                else
                {
                    m_weddingPartyIsOpen = WeddingPartyManager.GetWeddingPartyIsStart(m_curWeddingPartyType);
                    m_weddingPartyRemainTime = WeddingPartyManager.GetWeddingPartyRemainTime(m_curWeddingPartyType);
                }
            }
        }
    }

    /// <summary>
    /// Accumulates frame time and ticks each time it reaches one second; the counter resets to 0,
    /// so any excess beyond one second is dropped.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (m_isCheckRemainTime)
        {
            m_remainTimeCheckTime += deltaTime;
            if (m_remainTimeCheckTime >= 1)
            {
                m_remainTimeCheckTime = 0;
                UpdateRemainTimeDisplay();
            }
        }
    }
    #endregion
}
