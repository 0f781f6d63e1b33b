/*
 * Drives the castle-war screen: it loads a layout, binds widgets and click handlers, and shows the
 * holding alliance's leader model, the daily rewards, two award previews and a schedule countdown.
 * Schedule values come from the SiegeWarfareVO config row keyed 1 and Global.GetCorrectDateTime;
 * InitializeComponent seeds seconds until start and end, ShowCastleWarUI adds the JingJia window
 * and an initial enterState, and Update counts all of them down once per second. enterState is
 * shared by Update, ShowCastleWarUI, ShowChengZhanEnter and the apply button, and it decides
 * whether that button opens the apply window, sends the enter request or shows a hint. The award
 * panel stops earlier loaders, loads the player's own model and, for the mount award, seats it on
 * the award mount through two loader callbacks. A QQ group push button shows a cooldown driven by
 * RefreshQQPushInfo and Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using Server;
using AldaRix.Common;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

public class CastleWarUILogic : TMUIBase, ShareManager.IQQGroupPushable
{
    #region 组件名称

    /// <summary>
    /// Child object names looked up in the loaded layout. Each n_ name feeds the m_ field with the
    /// same suffix in InitializeComponent, and some are searched only under m_PanelAward or
    /// m_PanelTip, so those names only need to be unique inside that subtree.
    /// </summary>
    protected const string n_CastleWarBtnApply = "CastleWarBtnApply";
    protected const string n_BtnShare = "BtnShare";
    protected const string n_CastleWarUIQuestion = "CastleWarUIQuestion";
    protected const string n_CastleWarUIEverydaySprite = "CastleWarUIEverydaySprite";
    protected const string n_CastleWarUIEatSprite = "CastleWarUIEatSprite";
    protected const string n_CastleWarUIMountSprite = "CastleWarUIMountSprite";
    protected const string n_CastleWarUIFashionSprite = "CastleWarUIFashionSprite";
    protected const string n_CastleWarUITime = "CastleWarUITime";
    protected const string n_CastleWarUITimeValue = "CastleWarUITimeValue";

    protected const string n_CastleWarUIRightTitleName = "CastleWarUIRightTitleName";
    protected const string n_CastleWarUIRightTitleTeam = "CastleWarUIRightTitleTeam";
    protected const string n_CastleWarUIRightTitle = "CastleWarUIRightTitle";
    protected const string n_CastleWarUIRightEat = "CastleWarUIRightEat";
    protected const string n_CastleWarUIRightEveryday = "CastleWarUIRightEveryday";
    protected const string n_CastleWarUIRightAward = "CastleWarUIRightAward";

    protected const string n_PanelTip = "PanelTip";
    protected const string n_PanelAward = "PanelAward";


    protected const string n_OutCenterRole3DModal = "OutCenterRole3DModal";
    protected const string n_AwardPanel = "AwardPanel";
    protected const string n_AwardGrid = "AwardGrid";
    protected const string n_CloseBak = "CloseBak";
    protected const string n_LingQu = "LingQu";
    protected const string n_RoleTexture = "RoleTexture";
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_UseBtn = "UseBtn";
    protected const string n_Title = "Title";
    protected const string n_Attribute = "Attribute";
    protected const string n_NoLabel = "NoLabel";
    protected const string n_close = "close";
    protected const string n_Center = "Center";
    protected const string n_CenterRole3DModal = "CenterRole3DModal";
    protected const string n_CenterTexture = "CenterTexture";

    protected const string n_TipClose = "TipClose";
    protected const string n_TipBgBack = "TipBgBack";
    protected const string n_TipIcon = "TipIcon";
    protected const string n_AwardTiShi = "AwardTiShi";

    protected const string n_BtnQQPush = "BtnQQPush";
    protected const string n_CoolDownLb = "CoolDownLb";
    protected const string n_RemindTimesLb = "RemindTimesLb";
    protected const string n_CoolDownObj = "CoolDownObj";
    #endregion

    #region 自动生成代码

    /// <summary>
    /// Widget references, all null until InitializeComponent runs after the layout loads; handlers
    /// and Update use them without null checks.
    /// </summary>
    protected TMButton m_CastleWarBtnApply;
    protected TMButton m_BtnShare;
    protected TMButton m_CastleWarUIQuestion;
    protected TMButton m_CastleWarUIEverydaySprite;
    protected TMButton m_CastleWarUIEatSprite;
    protected TMButton m_CastleWarUIMountSprite;
    protected TMButton m_CastleWarUIFashionSprite;
    protected UILabel m_CastleWarUITime;
    protected UILabel m_CastleWarUITimeValue;

    protected UILabel m_CastleWarUIRightTitleName;
    protected UILabel m_CastleWarUIRightTitleTeam;
    protected UILabel m_CastleWarUIRightTitle;
    protected UILabel m_CastleWarUIRightEat;
    protected UILabel m_CastleWarUIRightEveryday;

    protected UILabel m_CastleWarUIRightAward;

    protected GameObject m_PanelTip;
    protected GameObject m_PanelAward;

    protected Modal3DShow m_OutCenterRole3DModal;
    protected GameObject m_AwardPanel;
    protected UITable m_AwardGrid;
    protected UISprite m_CloseBak;
    protected TMButton m_LingQu;
    protected UITexture m_RoleTexture;
    protected TMButton m_CloseBtn;
    protected TMButton m_UseBtn;
    protected UILabel m_Title;
    protected UILabel m_Attribute;
    protected UILabel m_NoLabel;
    protected GameObject m_close;
    protected GameObject m_Center;
    protected GameObject m_CenterRole3DModal;
    protected ShowNetImage m_CenterTexture;

    protected TMButton m_TipClose;
    protected UISprite m_TipBgBack;
    protected GameObject m_TipIcon;
    protected GameObject m_AwardTiShi;
    #endregion
    #region 界面响应

    private int PanelAwardType;//0坐骑 1称号
    private string[] weekDay;//活动周期开始时间
    private int timePointH;//活动开始时间H
    private int timePointM;//活动开始时间m
    /// <summary>
    /// Seconds until the activity starts and ends today, counted down by Update. They stay 0 on a
    /// day not listed in WeekPoints and go negative when the time has already passed, and both
    /// cases count as "reached".
    /// </summary>
    private int lastOpenTime = 0;
    private int lastOverTime = 0;
    /// <summary>
    /// Seconds until the JingJia window opens and closes. Only ShowCastleWarUI sets these, so the
    /// Update countdown ignores them until that data arrives.
    /// </summary>
    private int JingJiaStartTime = 0;
    private int JingJiaOverTime = 0;
    private int BattleStartTime = 0;    //战斗开始时间
    private int BattleOverTime = 0;     //战斗结束时间
    private int enterState = -1;//-1为正常状态 0为夺旗战开始时间 1为战斗时间
    private bool canUpdate = true;
    private LuoLanChengZhuInfo serverData;
    private Modal3DShow m_AwardRole3DModal;
    private OtherRoleSprite fakeSprite = null;
    private HorseResLoader mHorseLoader = null;
    private RoleResLoader roleResLoader = null;
    /// <summary>
    /// Fractional seconds carried between frames so that the counters above step exactly once per
    /// accumulated second.
    /// </summary>
    private float num = 0;

    #region IQQGroupPushable接口
    protected TMButton m_BtnQQPush;
    protected UILabel m_CoolDownLb;
    protected UILabel m_RemindTimesLb;
    protected GameObject m_CoolDownObj;
    private float m_QQPushTimeDelta;
    private bool m_QQPushCountting = false;

    private System.DateTime m_LastSendTime;
    #endregion
    
    /// <summary>
    /// Pair of upper-body and lower-body animation names that OnRoleLoadCallBack passes to
    /// TMAnimation.PlayAnimation.
    /// </summary>
    class ActionName
    {
        public string upperAnimName;
        public string lowerAnimName;
    }

    private static ButtonUpEventHandler bri;
    private static ButtonUpEventHandler brj;

    #endregion

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_CastleWarUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }
   
    /// <summary>
    /// Award mount ID taken from element 0 of the LuoLanAward system parameter in
    /// ShowPanelAward3DModal; -1 until then. It is compared with mountsDataV2.UsingSkinID to choose
    /// the use or take-off label, and it overrides the horse loaded in OnRoleLoadCallBack when
    /// above 0.
    /// </summary>
    private int MountID = -1;
    public override void Open()
    {
        // Set before the isOpen check so the full-screen flag holds even when an already open
        // window returns early; a second Open does not reload the layout.
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            return;
        }
        base.Open();
        LoadUIByPath(UIConst.UI_CastleWarMainUI_PATH);
        OpenForm();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {

    }
    public override void Close()
    {
        // Registering null for LuoLanChengAward drops the tip callback added in
        // InitializeComponent, which toggles m_AwardTiShi on this window.
        base.Close();
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.LuoLanChengAward, null);
    }
   
    /// <summary>
    /// On a failed load the window closes at once. Otherwise it binds every widget, wires the click
    /// handlers and fills the daily reward grid, then sends GetLuoLanChengZhuInfo. It also reads
    /// config row 1 to set lastOpenTime and lastOverTime. WeekPoints is split on '|' and each entry
    /// is compared with (int)DayOfWeek, where Sunday is 0, so "1|3|5" matches Monday, Wednesday and
    /// Friday. On a match, today's short date plus TimePoints, for example "20:00", is parsed; at
    /// 19:00 that gives lastOpenTime 3600. The daily reward button refuses players whose Faction is
    /// 0 or less.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_CastleWarBtnApply = GetTMButton(n_CastleWarBtnApply);
        m_BtnShare = GetTMButton(n_BtnShare);
        m_CastleWarUIQuestion = GetTMButton(n_CastleWarUIQuestion);
        m_CastleWarUIEverydaySprite = GetTMButton(n_CastleWarUIEverydaySprite);
        m_CastleWarUIEatSprite = GetTMButton(n_CastleWarUIEatSprite);
        m_CastleWarUIMountSprite = GetTMButton(n_CastleWarUIMountSprite);
        m_CastleWarUIFashionSprite = GetTMButton(n_CastleWarUIFashionSprite);
        m_CastleWarUITime = GetLabel(n_CastleWarUITime);
        m_CastleWarUITimeValue = GetLabel(n_CastleWarUITimeValue);

        m_CastleWarUIRightTitleName = GetLabel(n_CastleWarUIRightTitleName);
        m_CastleWarUIRightTitleTeam = GetLabel(n_CastleWarUIRightTitleTeam);
        m_CastleWarUIRightTitle = GetLabel(n_CastleWarUIRightTitle);
        m_CastleWarUIRightEat = GetLabel(n_CastleWarUIRightEat);
        m_CastleWarUIRightEveryday = GetLabel(n_CastleWarUIRightEveryday);

        m_CastleWarUIRightAward = GetLabel(n_CastleWarUIRightAward);

        m_PanelTip = GetGameObject(n_PanelTip);
        m_PanelAward = GetGameObject(n_PanelAward);

        m_OutCenterRole3DModal = GetGameObject(n_OutCenterRole3DModal).GetComponent<Modal3DShow>();
        m_AwardPanel = GetGameObject(n_AwardPanel);
        m_AwardGrid = GetTable(n_AwardGrid);
        m_CloseBak = GetSprite(n_CloseBak);
        m_LingQu = GetTMButton(n_LingQu);
        m_RoleTexture = GetUITexture(n_RoleTexture);
        m_CloseBtn = GetTMButton(n_CloseBtn, m_PanelAward);
        m_UseBtn = GetTMButton(n_UseBtn,m_PanelAward);
        m_Title = GetLabel(n_Title, m_PanelAward);
        m_Attribute = GetLabel(n_Attribute, m_PanelAward);
        m_NoLabel = GetLabel(n_NoLabel, m_PanelAward);
        m_close = GetGameObject(n_close, m_PanelAward);
        m_Center = GetGameObject(n_Center, m_PanelAward);
        m_CenterRole3DModal = GetGameObject(n_CenterRole3DModal, m_PanelAward);
        m_CenterTexture = GetNetImage(n_CenterTexture, m_PanelAward);

        m_TipClose = GetTMButton(n_TipClose,m_PanelTip);
        m_TipBgBack = GetSprite(n_TipBgBack, m_PanelTip);
        m_TipIcon = GetGameObject(n_TipIcon, m_PanelTip);
        m_AwardTiShi = GetGameObject(n_AwardTiShi);

        m_CastleWarBtnApply.MouseLeftButtonUp = OnCastleWarBtnApplyClick;
        m_BtnShare.MouseLeftButtonUp = OnBtnShareClick;
        m_CastleWarUIQuestion.MouseLeftButtonUp = OnCastleWarUIQuestionClick;
        m_CastleWarUIEverydaySprite.MouseLeftButtonUp = OnCastleWarUIEverydaySpriteClick;
        m_CastleWarUIEatSprite.MouseLeftButtonUp = OnCastleWarUIEatSpriteClick;
        m_CastleWarUIMountSprite.MouseLeftButtonUp = OnCastleWarUIMountSpriteClick;
        m_CastleWarUIFashionSprite.MouseLeftButtonUp = OnCastleWarUIFashionSpriteClick;
        UIEventListener.Get(m_CloseBak.gameObject).onClick = delegate(GameObject s) { m_AwardPanel.SetActive(false); };

        m_LingQu.MouseLeftButtonUp = delegate(GameObject s) {
            if (Global.Data.roleData.Faction <= 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANMEIYOUJIARU5023"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            GameInstance.Game.GetChengZhanDailyAwards();
        };
        m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        m_UseBtn.MouseLeftButtonUp = OnUseBtnClick;
        m_TipClose.MouseLeftButtonUp = OnTipCloseClick;
        
        ShowEverDayAward();
        GameInstance.Game.GetLuoLanChengZhuInfo();
        //读取策划配置表
        DictionaryView<int, SiegeWarfareVO> data = ConfigVO<SiegeWarfareVO>.Instance.GetData();
        if (data != null && data.Count > 0)
        {
            DateTime now = Global.GetCorrectDateTime();
            weekDay = data[1].WeekPoints.Split('|');
            for (int i = 0; i < weekDay.Length; i++)
            {
                if ((int)now.DayOfWeek == int.Parse(weekDay[i]))
                {
                    string str = now.ToShortDateString();
                    DateTime beginTime = Convert.ToDateTime(str + " " + data[1].TimePoints);
                    DateTime endTime = Convert.ToDateTime(str + " " + data[1].TimeEnd);
                    lastOpenTime = (int)(beginTime - now).TotalSeconds;
                    lastOverTime = (int)(endTime - now).TotalSeconds;
                    break;
                }
            }

        }
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.LuoLanChengAward, delegate(int s, ActivityTipItem e)
        {
            m_AwardTiShi.SetActive(e.IsActive);
        });
        InitQQPushComponent();
    }

    protected override void InitializeComponent_Local()
    {
        // Fixed pixel width and positions applied on top of the prefab layout for the apply button
        // and the tip panel.
        m_CastleWarBtnApply.pixelSnap = false;
        m_CastleWarBtnApply.target.width = 280;

        m_PanelTip.transform.Find("TipBg").GetComponent<UISprite>().width = 960;
        m_TipClose.transform.localPosition = new Vector3(350,231,0);
        m_TipIcon.transform.localPosition = new Vector3(80, 0, 0);

    }

    /// <summary>
    /// Players with no alliance (Faction 0 or less) get a hint and nothing else. After that,
    /// enterState 0 opens the apply window, 1 sends the enter request, and any other value shows
    /// the not-open hint.
    /// </summary>
    private void OnCastleWarBtnApplyClick(GameObject go)
    {
        if (Global.Data.roleData.Faction <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANMEIYOUJIARU5023"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        if (enterState == 0)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CastleWarApplyUI, true, false, true, true);
        }
        else if (enterState == 1)
        {
            // OnClose and the top bar's close callback (the way back to where the screen was opened
            // from) are cleared before sending the enter request, so no closing hook runs when the
            // bar closes with the screen and the scene changes to the battle.
            OnClose = null;
            PublicTopUILogic top = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
            if (top != null) top.OnTopCloseOver = null;
            // The request argument 1 is passed as is; the screen's top bar is closed afterwards
            // only if it exists and is open.
            GameInstance.Game.LuoLanChengZhan(1);
            if(GameUIFrameLogic.GetInstance().m_iPublicTopUILogic!=null&& GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.isOpen())
                GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.ClosePublic();
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODONGZANWEIKAIQI5024"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }

    private void OnBtnShareClick(GameObject go)
    {
        // Nothing happens when sharing is switched off. The share panel is opened first and then
        // fetched by type, so InitPanelData runs only if that open succeeded.
        if (ShareManager.ShareOpen)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SharePanel, true, false, true, true);
            var ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SharePanel) as SharePanelUILogic;
            if (ui != null && ui.isOpen())
            {
                // Alliance members with BHZhiWu 1 get the ShareType_LuoLanMengZhu layout and
                // everyone else gets ShareType_LuoLanChengYuan; both pass the player's alliance
                // name.
                if (Global.Data.roleData.Faction > 0 && Global.Data.roleData.BHZhiWu == 1)
                {
                    ui.InitPanelData(ShareType.ShareType_LuoLanMengZhu, Global.Data.roleData.BHName);
                }
                else
                {
                    ui.InitPanelData(ShareType.ShareType_LuoLanChengYuan, Global.Data.roleData.BHName);
                }

            }
        }
    }

    private void OnCastleWarUIQuestionClick(GameObject go)
    {
        m_PanelTip.SetActive(true);
    }

    private void OnCastleWarUIEverydaySpriteClick(GameObject go)
    {
        m_AwardPanel.SetActive(true);
    }

    private void OnCastleWarUIEatSpriteClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CastleWarEatUI, true, false, true, true);
    }

    private void OnCastleWarUIMountSpriteClick(GameObject go)
    {
        // PanelAwardType must be set before ShowPanelAward3DModal, which branches on it: 0 shows
        // the mount award and 1 shows the title award.
        m_PanelAward.SetActive(true);
        PanelAwardType = 0;
        ShowPanelAward3DModal();
    }

    private void OnCastleWarUIFashionSpriteClick(GameObject go)
    {
        m_PanelAward.SetActive(true);
        PanelAwardType = 1;
        ShowPanelAward3DModal();
    }
    private void OnCloseBtnClick(GameObject go)
    {
        // Destroys every model under the award preview, including the horse attached in
        // OnHorseLoadCompleted, so that reopening the panel starts from an empty container. It
        // walks children from last to first.
        for (int index = m_CenterRole3DModal.transform.childCount - 1; index >= 0; index--)
        {
            UnityEngine.Object.Destroy(m_CenterRole3DModal.transform.GetChild(index).gameObject);
        }
        m_PanelAward.SetActive(false);
    }

    private void OnUseBtnClick(GameObject go)
    {
    }

    private void OnTipCloseClick(GameObject go)
    {
        m_PanelTip.SetActive(false);
    }

    /// <summary>
    /// Stores the server data that the award panel and GetDayAwardSuccessBack later rely on. BHID 0
    /// or null data means there is no holder, which shows the placeholder texts and texture.
    /// Otherwise it shows the leader model, the alliance name and the reward button state. After
    /// that it recomputes the schedule from config row 1 whatever the data holds.
    /// </summary>
    public void ShowCastleWarUI(LuoLanChengZhuInfo data)
    {
        serverData = data;
        //显示最新UI界面
        if (data != null && data.BHID != 0)
        {
            ShowPlayer3DModel(data.RoleInfoList);

            m_CastleWarUIRightTitleTeam.text = TMLocalization.Get("STR_ZHANMENG5025") + data.BHName;
            m_RoleTexture.gameObject.SetActive(false);

            //显示领取每日奖励
            if (data.isGetReward)
            {
                m_LingQu.Text = TMLocalization.Get("STR_TASK_DAILYTASK_ALREAD_GET");
                m_LingQu.isEnabled = false;
            }
            else
            {
                m_LingQu.Text = TMLocalization.Get("STR_TASK_DAILYTASK_GETAWARD");
                m_LingQu.isEnabled = true;
            }
            //分享按钮只有自己的
            if (data.BHID == Global.Data.roleData.Faction)
            {
                // The share button and its first child are shown or hidden only when the holding
                // alliance is the player's own; for other players the button keeps whatever state
                // it had.
                m_BtnShare.gameObject.SetActive(ShareManager.ShareOpen);
                Transform s = m_BtnShare.target.transform.GetChild(0);
                if (s) s.gameObject.SetActive(ShareManager.ShareOpen);
            }
        }
        else
        {
            m_CastleWarUIRightTitleName.text = TMLocalization.Get("STR_XUWEIYIDAI5026");
            m_CastleWarUIRightTitleTeam.text = TMLocalization.Get("STR_XUWEIYIDAI5026");
            m_RoleTexture.gameObject.SetActive(true);
        }
        DictionaryView<int, SiegeWarfareVO> data0 = ConfigVO<SiegeWarfareVO>.Instance.GetData();
        if (data0 != null && data0.Count > 0)
        {
            weekDay = data0[1].WeekPoints.Split('|');
            string statrtTime = data0[1].TimePoints;
            timePointH = int.Parse(statrtTime.Split(':')[0]);
            timePointM = int.Parse(statrtTime.Split(':')[1]);
            int endTimeH = int.Parse(data0[1].TimeEnd.Split(':')[0]);
            int endTimeM = int.Parse(data0[1].TimeEnd.Split(':')[1]);

            // enrollH ends up holding a minute and enrollM an hour: the JingJia start is
            // TimePoints minus EnrollTime/60 minutes, borrowing an hour when the result is 0 or
            // less. With TimePoints "20:00" and EnrollTime 1800, 0 - 30 = -30 gives enrollH 30 and
            // enrollM 19, so 19:30.
            int enrollH = timePointM - data0[1].EnrollTime / 60 <= 0 ? timePointM - data0[1].EnrollTime / 60 + 60 : timePointM - data0[1].EnrollTime / 60;
            int enrollM = timePointM - data0[1].EnrollTime / 60 <= 0 ? timePointH - 1 : timePointH;

            DateTime now = Global.GetCorrectDateTime();
            for (int i = 0; i < weekDay.Length; i++)
            {
                if ((int)now.DayOfWeek == int.Parse(weekDay[i]))
                {
                    string str = now.ToShortDateString();
                    DateTime beginTime = Convert.ToDateTime(str + " " + data0[1].TimePoints);
                    DateTime endTime = Convert.ToDateTime(str + " " + data0[1].TimeEnd);

                    // Both counters are taken from the same beginTime. At 19:00 with start 20:00
                    // and EnrollTime 1800, JingJiaOverTime is 3600 and JingJiaStartTime is 1800,
                    // so bidding runs for the last 30 minutes before the start.
                    JingJiaStartTime = (int)(beginTime - now).TotalSeconds - data0[1].EnrollTime;
                    JingJiaOverTime = (int)(beginTime - now).TotalSeconds;

                    // Battle window check: the start hour at or after its minute, or a later hour
                    // up to the end hour with minutes not past the end minute. With 20:00 to
                    // 21:00, 20:15 matches the first clause. The continue skips the JingJia check,
                    // so a battle match is never overwritten with 0.
                    if ((now.TimeOfDay.Hours == timePointH && now.TimeOfDay.Minutes >= timePointM) ||
                        (now.TimeOfDay.Hours > timePointH && now.TimeOfDay.Hours <= endTimeH && now.TimeOfDay.Minutes <= endTimeM))
                    {
                        enterState = 1;
                        m_CastleWarBtnApply.Text = TMLocalization.Get("STR_CHENGZHANJINRU5027");
                        continue;
                    }

                    // JingJia window check using the derived hour enrollM and minute enrollH. With
                    // the 19:30 example, 19:45 matches the first clause and sets state 0. If
                    // neither check matches, enterState keeps its previous value.
                    if ((now.TimeOfDay.Hours == enrollM && now.TimeOfDay.Minutes >= enrollH) ||
                        (now.TimeOfDay.Hours > enrollM && now.TimeOfDay.Hours <= timePointH && now.TimeOfDay.Minutes <= timePointM))
                    {
                        enterState = 0;
                        m_CastleWarBtnApply.Text = TMLocalization.Get("STR_CHENGZHANJINGJIA5028");
                    }

                }
            }
        }

    }

    public void ShowPlayer3DModel( List<RoleData4Selector> RoleInfoList)
    {
        // Only the first role in the list is shown and named; an empty or null list leaves the
        // previous name and model in place.
        if (RoleInfoList != null && RoleInfoList.Count > 0)
        {
            m_CastleWarUIRightTitleName.text = RoleInfoList[0].RoleName;
            int winIndex = 0;
            UIHelper.LoadRoleRes(m_OutCenterRole3DModal, RoleInfoList[0].Occupation, RoleInfoList[0].RoleSex,
                RoleInfoList[0].RoleName, RoleInfoList[0].GoodsDataList, null, RoleInfoList[0].MyWingData,
                RoleInfoList[0].RoleID, RoleInfoList[0].MyShieldData, RoleInfoList[0].RoleEquipDataDic, 1.7f,
                winIndex, null,RoleInfoList[0].HunQiSuit, null, RoleInfoList[0].surfaceList);
        }

    }

    /// <summary>
    /// Refreshes the use button label from the player's current mount skin compared with MountID,
    /// and returns quietly if the role or mount data is missing. It repeats the labelling done
    /// inside ShowPanelAward3DModal.
    /// </summary>
    public void SetButton()
    {
        if (Global.Data.roleData == null || Global.Data.roleData.mountsDataV2 == null)
        {
            return;
        }
        if (Global.Data.roleData.mountsDataV2.UsingSkinID == MountID)
        {
            m_UseBtn.Label.text = TMLocalization.Get("STR_Tips_XieXia");
        }
        else
        {
            m_UseBtn.Label.text = TMLocalization.Get("STR_Tips_ShiYong");
        }
    }

    /// <summary>
    /// Stops any role or horse loader still running from an earlier open so that late callbacks
    /// cannot attach models to the reused container. It also clears AttribLabel1 to AttribLabel6,
    /// because each branch fills only as many labels as it has entries. The LuoLanAward system
    /// parameter is read as mount ID at index 0 and title IDs at indexes 1 and 2.
    /// </summary>
    public void ShowPanelAward3DModal()
    {
        if (m_AwardRole3DModal == null)
            m_AwardRole3DModal = m_CenterRole3DModal.GetComponent<Modal3DShow>();
        if (roleResLoader != null)
        {
            roleResLoader.Stop();
            roleResLoader = null;
        }

        if (fakeSprite != null)
        {
            fakeSprite.Destroy();
        }
        if (mHorseLoader != null)
        {
            mHorseLoader.Stop();
            mHorseLoader = null;
        }
        for (int i = 1; i < 6 + 1; i++)
        {
            GetLabel("AttribLabel" + i, m_PanelAward).text = string.Empty;
        }
        if (PanelAwardType == 0)
        {
            m_Title.text = TMLocalization.Get("STR_ZHUANSHUZUOQI203");
            m_NoLabel.gameObject.SetActive(false);
            m_UseBtn.gameObject.SetActive(true);
            m_CenterTexture.gameObject.SetActive(false);
            int[] award = ConfigSystemParam.GetSystemParamIntArrayByName("LuoLanAward");
            MountID = award[0];
            // The use button works only for the holding alliance's member with BHZhiWu 1; everyone
            // else sees a text label in its place.
            if (serverData != null && Global.Data.roleData.Faction > 0 && serverData.BHID == Global.Data.roleData.Faction && Global.Data.roleData.BHZhiWu == 1)
            {
                m_UseBtn.isEnabled = true;
                if (Global.Data.roleData.mountsDataV2 != null && Global.Data.roleData.mountsDataV2.UsingSkinID == MountID)
                {
                    m_UseBtn.Label.text = TMLocalization.Get("STR_Tips_XieXia");
                }
                else
                {
                    m_UseBtn.Label.text = TMLocalization.Get("STR_Tips_ShiYong");
                }
                m_UseBtn.MouseLeftButtonUp =delegate(GameObject sender)
                    {
                        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ZuoQi, true, false))
                        {
                            return;
                        }
                        // The click decides between equipping and removing by comparing the
                        // button's current label text, so the label set here and in SetButton is
                        // the actual state switch: the ShiYong label sends MountID and any other
                        // label sends 0.
                        if (m_UseBtn.Label.text == TMLocalization.Get("STR_Tips_ShiYong"))
                        {
                            GameInstance.Game.CMD_SPR_MOUNTLIST_TAKESKIN(MountID);
                        }
                        else
                        {
                            GameInstance.Game.CMD_SPR_MOUNTLIST_TAKESKIN(0);
                        }
                    };
            }
            else
            {
                m_UseBtn.gameObject.SetActive(false);
                m_NoLabel.gameObject.SetActive(true);
                m_NoLabel.text = TMLocalization.Get("STR_CHENGWEILUOLANCHENGZHU273");
            }
            var duihuan = DuiHuanMountsVO.GetData(MountID,1);
            if(duihuan!=null)
                RefreshAttribute(duihuan);
            m_AwardRole3DModal.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);  
            var data = Global.Data.roleData;
            int winIndex = 0;
            // Only the mount branch passes OnRoleLoadCallBack, so only this preview gets the
            // riding pose and the award horse. The smaller 0.32 scale is used here, against 0.8
            // for the title branch.
            roleResLoader = UIHelper.LoadRoleRes(m_AwardRole3DModal, data.Occupation, data.RoleSex,
                Global.FormatRoleName(data.ZoneID, data.RoleName), data.GoodsDataList, null, data.MyWingData,
                data.RoleID, data.MyShieldData, data.RoleEquipPartDataDic, 1.5f, winIndex, null, 0, new OnLoadRoleComplete(OnRoleLoadCallBack), data.surfaceList);

        }
        else
        {
            m_Title.text = TMLocalization.Get("STR_ZHUANSHUCHENGHAO221");
            m_NoLabel.gameObject.SetActive(true);
            m_UseBtn.gameObject.SetActive(false);
            m_CenterTexture.gameObject.SetActive(true);
            int[] award = ConfigSystemParam.GetSystemParamIntArrayByName("LuoLanAward");
            m_AwardRole3DModal.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);  
            ChengHaoVO vo = null;
            // Members with BHZhiWu 1 preview the title at index 1, with an empty note only when
            // their alliance holds the castle; all other players preview the title at index 2.
            if (Global.Data.roleData.Faction > 0 && Global.Data.roleData.BHZhiWu == 1)
            {
                if (serverData != null && Global.Data.roleData.Faction > 0 && serverData.BHID == Global.Data.roleData.Faction)
                {
                    m_NoLabel.text = string.Empty;
                }
                else
                {
                    m_NoLabel.text = TMLocalization.Get("STR_CHENGWEILUOLANCHENGZHU273");
                }
                m_CenterTexture.URL = ChengHaoVO.GetTitleImgURL(award[1]);
                vo = ConfigVO<ChengHaoVO>.Instance.GetData(award[1]);

            }
            else
            {
                m_NoLabel.text = TMLocalization.Get("STR_CHENGWEILUOLANGUIZU274");
                m_CenterTexture.URL = ChengHaoVO.GetTitleImgURL(award[2]);
                vo = ConfigVO<ChengHaoVO>.Instance.GetData(award[2]);

            }

            if (vo != null)
            {
                Dictionary<string, string> s = vo.GetProperty();
                int index = 1;
                // Writes at most six properties in dictionary enumeration order, each with an NGUI
                // colour tag on the key; the break stops before a seventh label is asked for.
                foreach (KeyValuePair<string, string> i in s)
                {
                    GetLabel("AttribLabel" + index, m_PanelAward).text = "[8DACC8]" + i.Key + "：[-] " + i.Value;
                    index += 1;
                    if (index > 6)
                        break;
                }
            }
            //显示相关模型
            //获取自己的数据  

            var data = Global.Data.roleData;
            int winIndex = 0;
            // Loads the player's own model with no completion callback, so the title preview shows
            // the role standing without a mount.
            roleResLoader = UIHelper.LoadRoleRes(m_AwardRole3DModal, data.Occupation, data.RoleSex,
                Global.FormatRoleName(data.ZoneID, data.RoleName), data.GoodsDataList, null, data.MyWingData,
                data.RoleID, data.MyShieldData, data.RoleEquipPartDataDic, 1.5f, winIndex, null, 0,null, data.surfaceList);

        }

    }

    /// <summary>
    /// ProPerty is a '|' list of "field,value" pairs. Only the first six are shown, label i+1 for
    /// entry i, and an entry that does not split into exactly two parts leaves its label empty.
    /// Fields whose RoleTipVO Type is 0 are shown as percentages, so "0.05" becomes 5%.
    /// </summary>
    private void RefreshAttribute( DuiHuanMountsVO curXnd)
    {
        var xndVo = curXnd;
        int maxAttrCnt = 6;
        string[] arrProperity = xndVo.ProPerty.Split('|');

        if (arrProperity != null)
        {
            for (int i = 0; i < arrProperity.Length; ++i)
            {
                if(i<maxAttrCnt)
                {
                    var szPropInfo = arrProperity[i];

                    var szProp = szPropInfo.Split(',');
                    if (szProp != null && szProp.Length == 2)
                    {
                        float m_value = Global.SafeConvertToFloat(szProp[1]);
                        string value = "[8DACC8]" + RoleTipVO.GetNameByZiDuan(szProp[0]) + ":[-] ";
                        RoleTipVO vo = RoleTipVO.GetVoByZiDuan(szProp[0]);
                        if (vo != null && vo.Type == 0)
                        {
                            float a = 0;
                            float.TryParse(szProp[1], out a);
                            value += (a * 100) + "%";
                        }
                        else
                        {
                            value += szProp[1];
                        }
                        GetLabel("AttribLabel" + (i + 1), m_PanelAward).text = value;
                     }
                }
            }
        }
    }
   
    /// <summary>
    /// Runs when the mount preview's role model finishes loading. It wraps the model in an
    /// OtherRoleSprite kept in fakeSprite so that ShowPanelAward3DModal can destroy it later, and
    /// removes PlayRoleActions before the pose chosen here is played. It then starts a horse load
    /// if the player has mount data.
    /// </summary>
    private void OnRoleLoadCallBack(RoleLoaderData data, GameObject go)
    {
        RoleData roleData = Global.Data.roleData;

        fakeSprite = new OtherRoleSprite(roleData, true);
        fakeSprite.animator = go.GetComponent<Animator>();
        fakeSprite.BodyObject = go;

        PlayRoleActions pra = go.GetComponent<PlayRoleActions>();
        if (null != pra)
        {
            UnityEngine.Object.Destroy(pra);
        }


        // Works on the result of Clone() rather than the player's own mount object, since IsUse
        // and IsRiding are set below just for this preview.
        MountsDataV2 m_MountData = roleData.mountsDataV2 != null ? roleData.mountsDataV2.Clone() : null;

        TMAnimation animation = new TMAnimation(fakeSprite);

        ActionName action = new ActionName();

        if (m_MountData != null)
        {
            DuiHuanMountsVO vo = ConfigVO<DuiHuanMountsVO>.Instance.GetData(m_MountData.MountID);
            if (vo != null)
            {
                // The riding pose comes from the mount config of the player's current mount, with
                // the leader's WeaponState inserted in the upper-body name. Without that config,
                // or without any mount data, the fallback pose is the "Stand" upper body with
                // "Ride_X".
                action.upperAnimName = "Ride_" + PlayZone.GetInstance().scene.Leader.WeaponState + vo.OnHorseIdleUper;
                action.lowerAnimName = vo.OnHorseIdleUnder;
            }
            else
            {
                action.upperAnimName = "Ride_" + PlayZone.GetInstance().scene.Leader.WeaponState + "Stand";
                action.lowerAnimName = "Ride_X";
            }
        }
        else
        {
            action.upperAnimName = "Ride_" + PlayZone.GetInstance().scene.Leader.WeaponState + "Stand";
            action.lowerAnimName = "Ride_X";
        }

        animation.PlayAnimation(action.upperAnimName, action.lowerAnimName);

        if (m_MountData != null)
        {
            m_MountData.IsUse = true;
            m_MountData.IsRiding = true;
            HorseLoadData horseLoadData = new HorseLoadData();
            horseLoadData.SetData(m_MountData);
            // Replaces the player's mount with the award mount whenever MountID is set, so the
            // preview shows the reward while keeping the player's own mount data for everything
            // else. With no mount data at all no horse is loaded.
            if (MountID > 0)
                horseLoadData.duiHuanMountID = MountID;
            horseLoadData.leader = go;
            mHorseLoader = new HorseResLoader(horseLoadData, OnHorseLoadCompleted);
        }
    }

    private void OnHorseLoadCompleted(HorseLoadData data, GameObject go)
    {
        // If the horse has no hang point with the expected name it is destroyed, and the role
        // stays unmounted in the preview.
        GameObject container = U3DUtils.FindGameObjectByName(go, data.hangPointName);
        if (null == container)
        {
            NGUITools.Destroy(go);
            return;
        }
        ParticleSystem[] prefabPatricleSystem = go.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < prefabPatricleSystem.Length; i++)
        {
            if (prefabPatricleSystem[i] != null)
            {
                // Particles are scaled down to 0.15 and given TMUIRendererWidget so the horse
                // effects render at UI size inside the preview.
                prefabPatricleSystem[i].transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
                prefabPatricleSystem[i].gameObject.AddComponent<TMUIRendererWidget>();
            }
        }


        // The horse takes the role's layer so the preview camera draws both. The horse is then
        // parented to the preview and the role to the horse's hang point, with the role's local
        // rotation and scale reset so it sits on the seat.
        U3DUtils.ReplaceLayerInChildren(go, data.leader.layer);
        U3DUtils.AddChild(m_AwardRole3DModal.gameObject, go);
        U3DUtils.AddChild(container, data.leader);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.Euler(0, 130, 0);
        go.transform.localScale = Vector3.one * 150;
        data.leader.transform.localRotation = Quaternion.Euler(Vector3.zero);
        data.leader.transform.localScale = Vector3.one;

        // The animator flags are set to stand so the horse idles in the preview.
        Animator animator = go.GetComponent<Animator>();
        animator.SetBool("Run", false);
        animator.SetBool("Walk", false);
        animator.SetBool("Stand", true);
        animator.SetBool("Ride_Skill", false);
    }

    /// <summary>
    /// Walks config keys 1 to Count and adds rewards from each row whose Status equals the player's
    /// BHZhiWu: goods 7003 with DayExp, goods 7013 with DayZhanGong, then every item parsed from
    /// DayGoods. Icons are only added, so a second call would duplicate them in the grid.
    /// </summary>
    public void ShowEverDayAward()
    {
        DictionaryView<int, SiegeWarfareEveryDayAwardVO> data = ConfigVO<SiegeWarfareEveryDayAwardVO>.Instance.GetData();
        if (data != null && data.Count > 0)
        {
            for (int i = 1; i <= data.Count; i++)
            {
                if (Global.Data.roleData.BHZhiWu == data[i].Status)
                {
                    AddGoodsAward(m_AwardGrid, null, 7003, data[i].DayExp);
                    AddGoodsAward(m_AwardGrid, null, 7013, data[i].DayZhanGong);
                    List<GoodsData> Goods = UIHelper.ParseRewardGoodsList(data[i].DayGoods, 0, int.MaxValue); foreach (GoodsData s in Goods)
                    {
                        AddGoodsAward(m_AwardGrid, s, 0, 0);
                    }
                }
            }

        }

    }

    /// <summary>
    /// When gd is null a new GoodsData is built from goodsID and GCount. The click tip reads
    /// goodsIcon.goodsData at click time, and the table is repositioned after every single icon.
    /// </summary>
    public void AddGoodsAward(UITable table, GoodsData gd, int goodsID, int GCount)
    {
        GoodsIcon goodsIcon = GetGoodsIcon();

        if (gd == null)
        {
            MUDebug.Log("GoodsData == null");
            gd = new GoodsData();
            gd.GoodsID = goodsID;
            gd.GCount = GCount;
        }

        goodsIcon.goodsData = gd;
        goodsIcon.OnMouseButtonUp = delegate(GameObject s)
        {
            TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodsIcon.goodsData, true);
        };
        goodsIcon.SetIconParent(table.transform);
        table.Reposition();
    }

    /// <summary>
    /// Expects serverData to have been stored by ShowCastleWarUI; it marks the reward as taken so
    /// the panel and button match what a later ShowCastleWarUI call would show.
    /// </summary>
    public void GetDayAwardSuccessBack()
    {
        m_AwardPanel.SetActive(false);
        serverData.isGetReward = true;
        m_LingQu.Text = TMLocalization.Get("STR_TASK_DAILYTASK_ALREAD_GET");
        m_LingQu.isEnabled = false;
    }

    public override void Update(float deltaTime)
    {
        // Subtracting 1 instead of resetting keeps the remainder: 0.9 plus a 0.3 frame makes 1.2,
        // one tick, with 0.2 carried. Only one tick runs per frame even after a long frame.
        num += deltaTime;
        if (num >= 1)
        {
            num = num - 1;
            // This block changes enterState only once a counter has reached 0 or below. When both
            // are spent it sets 1 and then -1, so the later assignment wins, and the branch chain
            // below can still override it in the same tick.
            if (lastOpenTime > 0)
            {
                lastOpenTime -= 1;
            }
            else
            {
                enterState = 1;
                m_CastleWarBtnApply.Text = TMLocalization.Get("STR_CHENGZHANJINRU5027");
            }
            if (lastOverTime > 0)
            {
                lastOverTime -= 1;
            }
            else
            {
                enterState = -1;
                m_CastleWarBtnApply.Text = TMLocalization.Get("STR_CHENGZHANJINGJIA5028");
                canUpdate = false;
            }

            // Phases are checked in order: before JingJia, during JingJia (state 0), before the
            // start, during the battle (state 1), then ended. JingJiaOverTime is decremented in
            // the first branch too, so it stays aligned with lastOpenTime.
            if (JingJiaStartTime > 0)
            {
                JingJiaStartTime -= 1;
                if (JingJiaOverTime > 0)
                    JingJiaOverTime -= 1;
                ShowTimeCount = TMLocalization.Get("STR_JUJINGPAIKAISHI275") + UIHelper.FormatSecs1(JingJiaStartTime);
            }
            else if (JingJiaOverTime > 0)
            {
                enterState = 0;
                JingJiaOverTime -= 1;
                ShowTimeCount = TMLocalization.Get("STR_JUJINGPAIJIESHU276") + UIHelper.FormatSecs1(JingJiaOverTime);
            }
            else if (lastOpenTime > 0)
            {
                ShowTimeCount = TMLocalization.Get("STR_JUHUODONGKAISHI277") + UIHelper.FormatSecs1(lastOpenTime);
            }
            else if (lastOverTime > 0)
            {
                enterState = 1;
                ShowTimeCount = TMLocalization.Get("STR_JUHUODONGJIESHU278") + UIHelper.FormatSecs1(lastOverTime);
            }
            else
            {
                ShowTimeCount = TMLocalization.Get("STR_HUODONGYIJIESHUMEI5035");
            }

        }

        UpdateQQPush(deltaTime);
    }

    public string ShowTimeCount
    {
        set
        {
            m_CastleWarUITimeValue.text = value;
        }
    }

    /// <summary>
    /// Forces the enter state and label, which Update keeps unless a later tick finds lastOverTime
    /// spent.
    /// </summary>
    public void ShowChengZhanEnter()
    {
        enterState = 1;
        m_CastleWarBtnApply.Text = TMLocalization.Get("STR_CHENGZHANJINRU5027");
    }

    #region IQQGroupPushable
    /// <summary>
    /// 初始化推送
    /// </summary>
    private void InitQQPushComponent()
    {
        // Binds the push widgets and routes clicks to ShareManager.RequestSendQQPush. The button's
        // parent object is hidden when group push is off; when it is on, push info is requested so
        // that RefreshQQPushInfo can start the cooldown.
        m_BtnQQPush = GetTMButton(n_BtnQQPush);
        m_CoolDownLb = GetLabel(n_CoolDownLb);
        m_RemindTimesLb = GetLabel(n_RemindTimesLb);
        m_CoolDownObj = GetGameObject(n_CoolDownObj);

        m_BtnQQPush.MouseLeftButtonUp = (e) =>
        {
            ShareManager.RequestSendQQPush(ShareManager.QQPushFunction.LuoLanChengZhan);
        };
        
        var groupPushButton = m_BtnQQPush.transform.parent.gameObject;
        if (ShareManager.IsQQGroupPushOpen)
        {
            ShareManager.RequestQQPushInfo(ShareManager.QQPushFunction.LuoLanChengZhan);
            groupPushButton.SetActive(true);
        }
        else
        {
            groupPushButton.SetActive(false);
        }
    }
    

    /// <summary>
    /// Counts only while the cooldown is shown and refreshes the label about once a second; the
    /// accumulator is reset to 0 instead of carrying the remainder.
    /// </summary>
    void UpdateQQPush(float deltaTime)
    {
        if (m_QQPushCountting)
        {
            m_QQPushTimeDelta += deltaTime;
            if (m_QQPushTimeDelta >= 1.0f)
            {
                m_QQPushTimeDelta = 0;
                UpdateQQPushCoolDown();
            }
        }
    }

    void UpdateQQPushCoolDown()
    {
        TimeSpan ts;
        if (CheckQQPushCountDown(out ts))
        {
            // The label shows the seconds left: SEND_QQGROUPMSG_INTERVAL minus the time elapsed
            // since the last send.
            m_CoolDownLb.text = UIHelper.FormatSecs((long)(ShareManager.SEND_QQGROUPMSG_INTERVAL - ts.TotalSeconds));
        }
        else
        {
            HideQQPushCount();
        }
    }

    bool CheckQQPushCountDown(out TimeSpan ts)
    {
        // Elapsed time since m_LastSendTime on the corrected clock; the cooldown is still active
        // up to and including exactly the interval.
        ts = Global.GetCorrectDateTime() - m_LastSendTime;
        
        if (ts.TotalSeconds > ShareManager.SEND_QQGROUPMSG_INTERVAL)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Turns on the counting flag read by UpdateQQPush, and by default refreshes at once so the
    /// label does not wait a second; it hides itself again if the cooldown has already passed.
    /// </summary>
    void ShowQQPushCount(bool updateImmediately = true)
    {
        m_QQPushCountting = true;
        m_CoolDownObj.SetActive(true);
        if (updateImmediately)
        {
            UpdateQQPushCoolDown();
        }
    }

    void HideQQPushCount()
    {
        m_QQPushCountting = false;
        m_CoolDownObj.SetActive(false);
    }

    /// <summary>
    /// 刷新一次推送
    /// </summary>
    /// <param name="remindTimes"></param>
    /// <param name="lastSendTime"></param>
    public void RefreshQQPushInfo(int remindTimes, DateTime lastSendTime)
    {
        // Stores the last send time before ShowQQPushCount, because the cooldown check reads it.
        // The times label gets maxtimes - remindTimes and maxtimes in the localized format.
        m_LastSendTime = lastSendTime;
        ShowQQPushCount();
        var maxtimes = ShareManager.GetQQGRoupPushMaxTimes(ShareManager.QQPushFunction.LuoLanChengZhan);
        m_RemindTimesLb.text = string.Format(TMLocalization.Get("STR_SHIYONG242"), maxtimes - remindTimes, maxtimes);
    }
    #endregion
}
