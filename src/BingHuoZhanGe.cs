/*
 * A Unity window for a timed battle activity. Open loads its prefab, InitializeComponent caches
 * the widgets by name, and OnUILoadFinish wires the buttons, sets fixed titles and calls InitData.
 * InitData fills the entry level, entry window and reward grid from the first BattleVO config row,
 * then starts the TimerOut coroutine. That coroutine refreshes the countdown label every half
 * second from beginTimeList and PrepareTime. Score data arrives through NotifyHuoDongData, and
 * Close stops the coroutines and clears the shared timing state.
 */
using UnityEngine;
using AldaRix.Common;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using AldaRix.GameEngine.Network;
using System.Collections.Generic;
using System;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using System.Collections;

public class BingHuoZhanGe : TMUIBase
{
    /// <summary>
    /// Each n_ constant is the child object name looked up in the loaded prefab, and the m_ field
    /// beside it holds the widget found under that name.
    /// </summary>
    private const string n_Btn_Help = "Btn_Help";
    private TMButton m_Btn_Help;

    private const string n_Btn_Submit = "Btn_Submit";
    private TMButton m_Btn_Submit;

    private const string n_Btn_CloseHelp = "Btn_CloseHelp";
    private TMButton m_Btn_CloseHelp;

    private const string n_Spr_HelpBak = "Spr_HelpBak";
    UISprite m_Spr_HelpBak;

    private const string n_Lbl_ActivityName = "Lbl_ActivityName";
    UILabel m_Lbl_ActivityName;

    private const string n_Lbl_ActivityLeftTime = "Lbl_ActivityLeftTime";
    private UILabel m_Lbl_ActivityLeftTime;

    private const string n_Lbl_ActivitInfoTitle = "Lbl_ActivitInfoTitle";
    UILabel m_Lbl_ActivitInfoTitle;

    private const string n_Lbl_ActivitRecordTitle = "Lbl_ActivitRecordTitle";
    UILabel m_Lbl_ActivitRecordTitle;

    private const string n_Lbl_ActivitAwardTitle = "Lbl_ActivitAwardTitle";
    UILabel m_Lbl_ActivitAwardTitle;

    private const string n_Lbl_NeedLevel = "Lbl_NeedLevel";
    UILabel m_Lbl_NeedLevel;

    private const string n_Lbl_NeedTime_LeftCount = "Lbl_NeedTime_LeftCount";
    UILabel m_Lbl_NeedTime_LeftCount;

    private const string n_Lbl_NeedZhanDouLi = "Lbl_NeedZhanDouLi";
    UILabel m_Lbl_NeedZhanDouLi;

    private const string n_Lbl_TopRecord = "Lbl_TopRecord";

    private UILabel m_Lbl_TopRecord;

    private const string n_Lbl_MyRecord = "Lbl_MyRecord";

    private UILabel m_Lbl_MyRecord;

    private const string n_Lbl_ActivityHelp = "Lbl_ActivityHelp";
    private UILabel m_Lbl_ActivityHelp;

    private const string n_Lbl_SecCenterLabel = "Lbl_SecCenterLabel";
    private UILabel m_Lbl_SecCenterLabel;

    private const string n_Lbl_AwardLabel = "Lbl_AwardLabel";
    private UILabel m_Lbl_AwardLabel;

    private const string n_HelpPart = "HelpPart";
    GameObject m_HelpPart;

    private const string n_ActivityInfoGrid = "ActivityInfoGrid";

    private UIGrid m_ActivityInfoGrid;

    private const string n_ActivityRecordGrid = "ActivityRecordGrid";

    private UIGrid m_ActivityRecordGrid;

    private const string n_ActivityAwardGrid = "ActivityAwardGrid";
    private UIGrid m_ActivityAwardGrid;


    private const string n_NetImg_AcitvityIcon = "NetImg_AcitvityIcon";
    private ShowNetImage m_NetImg_AcitvityIcon;

    /// <summary>
    /// Activity start points in seconds since midnight, parsed from the config's TimePoints and
    /// scanned by TimerOut to find the current interval.
    /// </summary>
    private List<int> beginTimeList;
    /// <summary>
    /// Length in seconds of the entry window after a start point: WaitingEnterSecs when above 1,
    /// plus PrepareSecs when above 0.
    /// </summary>
    private int PrepareTime;
    /// <summary>
    /// Map code from the config row, read by the Submit click handler at click time.
    /// </summary>
    private int _mapCode;

    /// <summary>
    /// Accumulates frame time so Update calls OneSecHandler about once a second.
    /// </summary>
    private float m_TimeOneSec;



    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BingHuoZhanGe;

    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Closing an already open instance first stops its coroutines and resets its timing state
    /// before the prefab is loaded again.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;

        if (isOpen())
            Close();

        base.Open();

        LoadUIByPath(UIConst.UI_FUBEN_BINGHUOZHANGE);
        OpenForm();
    }

    public override void Close()
    {
        // Stopping the panel's coroutines is what ends the TimerOut loop, which otherwise runs
        // with while(true).
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }


        // Clearing these makes a later Open start from the values InitData sets rather than stale
        // times.
        if (beginTimeList != null)
            beginTimeList.Clear();
        PrepareTime = 0;
        _mapCode = 0;

        m_TimeOneSec = 0;

        base.Close();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            Close();
            return;
        }

        m_Btn_Help = GetTMButton(n_Btn_Help);
        m_Btn_Submit = GetTMButton(n_Btn_Submit);
        m_Btn_CloseHelp = GetTMButton(n_Btn_CloseHelp);
        m_Spr_HelpBak = GetSprite(n_Spr_HelpBak);

        m_Lbl_ActivityName = GetLabel(n_Lbl_ActivityName);
        m_Lbl_ActivityLeftTime = GetLabel(n_Lbl_ActivityLeftTime);

        m_Lbl_ActivitInfoTitle = GetLabel(n_Lbl_ActivitInfoTitle);
        m_Lbl_ActivitRecordTitle = GetLabel(n_Lbl_ActivitRecordTitle);
        m_Lbl_ActivitAwardTitle = GetLabel(n_Lbl_ActivitAwardTitle);

        m_Lbl_NeedLevel = GetLabel(n_Lbl_NeedLevel);
        m_Lbl_NeedTime_LeftCount = GetLabel(n_Lbl_NeedTime_LeftCount);
        m_Lbl_NeedZhanDouLi = GetLabel(n_Lbl_NeedZhanDouLi);

        m_Lbl_TopRecord = GetLabel(n_Lbl_TopRecord);
        m_Lbl_MyRecord = GetLabel(n_Lbl_MyRecord);

        m_Lbl_ActivityHelp = GetLabel(n_Lbl_ActivityHelp);

        m_Lbl_SecCenterLabel = GetLabel(n_Lbl_SecCenterLabel);

        m_Lbl_AwardLabel = GetLabel(n_Lbl_AwardLabel);

        m_HelpPart = GetGameObject(n_HelpPart);

        m_ActivityInfoGrid = GetGrid(n_ActivityInfoGrid);
        m_ActivityRecordGrid = GetGrid(n_ActivityRecordGrid);
        m_ActivityAwardGrid = GetGrid(n_ActivityAwardGrid);
    }

    /// <summary>
    /// InitCtrl and InitTextInPrefabs use the widgets cached in InitializeComponent, and the state
    /// fields are reset before InitData refills them.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitCtrl();
        InitTextInPrefabs();
        beginTimeList = new List<int>();
        PrepareTime = 0;
        _mapCode = 0;
        InitData();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        m_TimeOneSec += deltaTime;

        // The reset drops any fraction above one second, so with 0.4 s frames the handler runs at
        // 1.2 s, 2.4 s and so on.
        if (m_TimeOneSec >= 1f)
        {
            m_TimeOneSec = 0f;
            OneSecHandler();
        }
    }

    public override void Release()
    {
        m_TimeOneSec = 0f;

        base.Release();
    }

    /// <summary>
    /// 实例化按钮事件.
    /// </summary>
    private void InitCtrl()
    {
        //添加页面背景 点击关闭事件
        GameObject go = aTmUIPanel.transform.FindChild("Bg").gameObject;
        // Clicking the "Bg" child closes the whole window.
        if (go != null)
        {
            UIEventListener.Get(go).onClick = (GameObject a) =>
            {
                Close();
            };
        }

        // The help and close-help buttons only toggle the help panel's visibility.
        m_Btn_Help.MouseLeftButtonUp = (GameObject s) =>
            {
                m_HelpPart.SetActive(true);
            };

        m_Btn_CloseHelp.MouseLeftButtonUp = (GameObject s) =>
            {
                m_HelpPart.SetActive(false);
            };

        // _mapCode is read when the click happens, so it carries the value set by the latest
        // InitData.
        m_Btn_Submit.MouseLeftButtonUp = (GameObject s) =>
            {
                SpriteEnterFuBen(_mapCode);
            };

    }

    /// <summary>
    /// 初始化文本和按钮文字.
    /// </summary>
    private void InitTextInPrefabs()
    {
        m_Lbl_ActivityName.text = TMLocalization.Get("STR_BINGHUOZHANGE4979");

        m_Lbl_ActivitInfoTitle.text = TMLocalization.Get("STR_HUODONGXINXI");
        m_Lbl_ActivitRecordTitle.text = TMLocalization.Get("STR_HUODONGTONGJI");
        m_Lbl_ActivitAwardTitle.text = TMLocalization.Get("STR_HUODONGJIANGLI");
    }


    private void OneSecHandler()
    {
    }

    /// <summary>
    /// Sends the battle info query first, then builds the page from the first config row only. If
    /// the config list is null it returns before any label is set.
    /// </summary>
    public void InitData()
    {
        SpriteQureyBattleInfo();
        PrepareTime = 0;
        ListView<BattleVO> battleEvent = BattleVO.GetAllData();
        if (battleEvent == null)
        {
            return;
        }
        m_Lbl_ActivityHelp.text = Global.GetLang(TMLocalization.Get("STR_ZHENYINGFENPEI4999") + TMLocalization.Get("STR_XITONGSUIJIANREN5000")
                                    + TMLocalization.Get("STR_JIFENHUOQU5001") + TMLocalization.Get("STR_JIBAIJIBAIJINGYING273")
                                    + TMLocalization.Get("STR_SHENGFUPANDING5003") + TMLocalization.Get("STR_HUODONGJIESHUSHIZHEN5004"));

        ///更新背景
        m_Spr_HelpBak.height = 320;

        // Submit stays disabled until the entry time label has been built from the parsed start
        // points.
        m_Btn_Submit.isEnabled = false;

        int minLvl = battleEvent[0].MinLevel;
        int maxLevel = -1;
        int minZhuanSheng = battleEvent[0].MinZhuanSheng;
        int maxZhaunShen = -1;
        // AvalidLevel returning 0 selects the second color tag, and any other result selects the
        // first; the maximum level and maximum rebirth are passed as -1.
        bool bothLess = (UIHelper.AvalidLevel(minLvl, maxLevel, minZhuanSheng, maxZhaunShen) == 0);
        string color = (bothLess == false) ? "[9E2D1E]" : "[EDD79B]";

        m_Lbl_NeedLevel.text = string.Format(TMLocalization.Get("STR_RUCHANGDENGJI5005"), color, UIHelper.FormatLevelLimit(minLvl, maxLevel, minZhuanSheng, maxZhaunShen));

        _mapCode = battleEvent[0].MapCode;

        // Example: WaitingEnterSecs 60 and PrepareSecs 120 give PrepareTime 180. A
        // WaitingEnterSecs of exactly 1 is not added.
        int enterTime = battleEvent[0].WaitingEnterSecs;
        if(enterTime > 1)
        {
            PrepareTime += enterTime;
        }

        enterTime = battleEvent[0].PrepareSecs;
        if(enterTime > 0)
        {
            PrepareTime += enterTime;
        }

        string timeString = battleEvent[0].TimePoints;
        beginTimeList = UIHelper.ParserTimeArrayString2(timeString);

        // The entry time label spans from the first start point to that point plus PrepareTime,
        // both as seconds of the day.
        long beginTime = beginTimeList[0];
        m_Lbl_NeedTime_LeftCount.text = TMLocalization.Get("STR_RUCHANGSHIJIAN5006") + UIHelper.FormatSecsHM(beginTime, string.Empty) + " - "
                                        + UIHelper.FormatSecsHM(beginTime + PrepareTime, string.Empty) + "[-]";
        m_Btn_Submit.isEnabled = true;

        string jsonAward = battleEvent[0].Award;
        List<GoodsData> RewardGoodsList = UIHelper.ParseRewardGoodsList(jsonAward, 0, int.MaxValue);
        //得到某活动的奖励物品列表
        AddAwardGoods(RewardGoodsList);

        // The coroutine is registered by name, and Close ends it through StopAllCoroutines on the
        // panel.
        StartCoroutine(TimerOut(), "BingHuoZhanGe.TimerOut", false);
    }

    private IEnumerator TimerOut()
    {
        // Both bounds start at 0, so on the first pass nextTime <= currentTime holds and the
        // interval is computed right away.
        int beginTime = 0;
        int nextTime = 0;

        while (true)
        {
            if (m_Lbl_ActivityLeftTime == null || beginTimeList == null || beginTimeList.Count == 0)
                break;

            DateTime now = Global.GetCorrectDateTime();
            // Seconds since midnight from the corrected clock, in the same unit as beginTimeList.
            int currentTime = now.Hour * 3600 + now.Minute * 60 + now.Second;

            bool noCanfig = false;
            //调整开始结束时间
            if (currentTime < beginTime || nextTime <= currentTime)
            {
                noCanfig = false;

                if (beginTimeList == null)
                {
                    noCanfig = true;
                }
                else if (beginTimeList.Count == 1)
                {
                    // With one start point, nextTime is today's point or, once past, tomorrow's.
                    // Example: point 72000, current 3000 on the first pass gives nextTime 72000 +
                    // 86400 = 158400.
                    beginTime = beginTimeList[0];

                    if (currentTime <= nextTime)
                    {
                        nextTime = beginTimeList[0];
                    }
                    else
                    {
                        nextTime = beginTimeList[0] + (24 * 60 * 60);
                    }
                }
                else if (beginTimeList.Count >= 2)
                {
                    // With several points, the loop finds the bracketing pair. Before the first
                    // point, the interval runs from the previous day's last point to the first;
                    // after the last point, it runs from the last to the next day's first.
                    // Example: points 36000 and 72000 with current 80000 give beginTime 72000 and
                    // nextTime 122400.
                    beginTime = beginTimeList[0];
                    nextTime = beginTimeList[beginTimeList.Count - 1];


                    if (currentTime >= beginTime && currentTime < nextTime)
                    {
                        for (int i = 0; i < beginTimeList.Count - 1; i++)
                        {
                            if (currentTime >= beginTimeList[i] && currentTime < beginTimeList[i + 1])
                            {
                                beginTime = beginTimeList[i];
                                nextTime = beginTimeList[i + 1];
                                break;
                            }
                        }
                    }
                    else if (currentTime < beginTime)
                    {
                        beginTime = nextTime - (24 * 60 * 60);
                        nextTime = beginTimeList[0];
                    }
                    else
                    {
                        beginTime = nextTime;
                        nextTime = beginTimeList[0] + (24 * 60 * 60);
                    }
                }
            }
            if (noCanfig)
            {
                //界面错误
            }
            else if (PrepareTime > 0)
            {

                // Exactly two points with the current time between them shows the time remaining
                // to nextTime. Otherwise, inside the entry window after beginTime, it shows the
                // entry countdown, and failing that the wait until nextTime.
                if (currentTime >= beginTime
                    && beginTimeList.Count == 2 && beginTimeList[1] >= currentTime
                    && currentTime >= beginTimeList[0])
                {
                    m_Lbl_ActivityLeftTime.text = "[677880]" + TMLocalization.Get("STR_SHENGYUSHIJIAN")
                                                + UIHelper.FormatSecs(nextTime - currentTime, "-");
                }
                else if (currentTime >= beginTime && PrepareTime + beginTime >= currentTime)
                {
                    m_Lbl_ActivityLeftTime.text = "[677880]" + TMLocalization.Get("STR_RUCHANG_TIME")
                                                + "[-][3EB431]" + UIHelper.FormatSecs(beginTime + PrepareTime - currentTime, "-") + "[-]";
                }
                else if (nextTime >= currentTime)
                {
                    m_Lbl_ActivityLeftTime.text = "[677880]" + TMLocalization.Get("STR_OPEN_TIME")
                                                + "[-][9E2D1E]"
                                                + UIHelper.FormatSecs(nextTime - currentTime, string.Empty) + "[-]";
                }
            }

            // Refreshing every half second keeps the displayed seconds in step despite frame
            // timing.
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Empties the grid, then adds one icon per reward. Goods found in the GoodVO config get their
    /// data and a click tip; the others get only their ID.
    /// </summary>
    private void AddAwardGoods(List<GoodsData> list)
    {
        m_ActivityAwardGrid.ClearListBox();

        for (int i = 0; i < list.Count; i++)
        {
            GoodsIcon icon = GoodIconManager.GetGoodsIcon();
            GoodVO goodData = ConfigVO<GoodVO>.Instance.GetData(list[i].GoodsID);
            if (null != goodData)
            {
                icon.goodsData = list[i];
                // The icon is declared inside the loop body, so each handler captures its own icon
                // and its own goods data.
                icon.OnMouseButtonUp = (s) =>
                {
                    TMTools.ShowTip(icon, TipTypes.GoodsText
                        , GoodsOwnerTypes.SysGifts, icon.goodsData, true, null, true, true);
                };
            }
            else
            {
                icon.GoodsId = list[i].GoodsID;
            }

            m_ActivityAwardGrid.AddChildToListBox(icon);
        }
    }


    //换取列表数据
    public void SpriteQureyBattleInfo()
    {
        GameInstance.Game.SpriteQureyBattleInfo();
    }

    public void SpriteEnterFuBen(int fuBenID)
    {
        // The enter request is sent only while the game is playing, OnPreChangeMap returns false
        // and a network object exists.
        if (!Global.Data.PlayGame)
            return;

        if (PlayZone.OnPreChangeMap(-1, 0))
            return;

        if (GameUIFrameLogic.GetInstance().Net == null)
            return;

        GameInstance.Game.SpriteBattle(4, 0);
    }

    //显示活动数据
    public void NotifyHuoDongData(string nSelfScore, int nEnterNum, string strName, string nTopScore)
    {
        // A top score of "-1" or "0", or a name of "-1", shows the "none" text with a blank score.
        // A self score of "0" or "-1" is shown as "0".
        if (nTopScore == "-1" || nTopScore == "0" || strName == "-1")
        {
            nTopScore = string.Empty;
            strName = TMLocalization.Get("STR_Common_None");
        }
        string myName = Global.Data.roleData.RoleName;
        if (nSelfScore == "0" || nSelfScore == "-1")
        {
            myName = TMLocalization.Get("STR_Common_None");
            nSelfScore = "0";
        }

        // The localized format receives the top player's name and score as its two arguments.
        m_Lbl_TopRecord.text = Global.GetLang(string.Format(TMLocalization.Get("STR_ZUIGAOJIFEN5007"), strName, nTopScore));
        m_Lbl_MyRecord.text = "[677880]" + TMLocalization.Get("STR_WODEJIFEN") + "[-][EDD79B]" + nSelfScore + "[-]";
    }
}
