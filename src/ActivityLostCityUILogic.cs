/*
 * Shows the lost-city activity window. On load it takes the first activity record for its type,
 * turns that record's weekday list into localized open-days text, fills the info rows and starts a
 * one-second refresh of the time label. Update drives two separate timers from accumulated frame
 * deltas: the activity-time refresh and a group-push cooldown display. OnUILoadFinish must compute
 * the day number before calling InitData, because InitData ends by calling UpdateOneSec, which
 * compares that number against the record's weekday string. The single-entry button checks level,
 * team state and remaining entries before it sends the server enter command.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

public class ActivityLostCityUILogic : ActivityShowUIBaseLogic, ShareManager.IQQGroupPushable
{
    /// <summary>
    /// Parsed from the record's OpenTime in InitData and passed unchanged to the time-string helper
    /// on each refresh; it starts as an empty list rather than null.
    /// </summary>
    protected List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();
    /// <summary>
    /// Label text shown on days the activity does not run; it stays empty if the record's
    /// ActivityDate is null or empty.
    /// </summary>
    private string openDateStr = string.Empty;
    /// <summary>
    /// Today's weekday as text, from 1 for Monday to 7 for Sunday, matched as a substring against
    /// the record's ActivityDate.
    /// </summary>
    private string mCurDay = string.Empty;
    protected const string n_SingleEnter = "SingleEnter";
    protected const string n_TeamEnter = "TeamEnter";
    protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected const string n_TimeObj = "TimeObj";
    protected TMButton m_SingleEnter;
    protected UISprite m_ActivityLeftTimeSp;
    protected UILabel m_ActivityLeftTimeLb;
    protected GameObject m_TimeObj;
    /// <summary>
    /// First record returned for this activity type; it stays null when there are none, and then
    /// ShowInfo and UpdateOneSec return early.
    /// </summary>
    protected ActivityAllVO m_CurVO;
    private bool crossDay;

    /// <summary>
    /// Set only as an out value of the time-string helper in UpdateOneSec, so it keeps its previous
    /// value (false at start) on days when the label shows openDateStr instead.
    /// </summary>
    protected bool isTimeToBegin;

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_LOSTCITY_PATH;
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_LostCity;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Hides this activity's tip item before the base setup runs, then looks up the time widgets
    /// and entry button under m_ActivityPanel, wires the single-entry click and sets up the
    /// group-push widgets.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        AldaRix.GameEngine.Logic.ActivityTipManager.SetActivityTipItemActive(AldaRix.GameFramework.Logic.ActivityTipTypes.LostCity, false);
        base.InitializeComponent(bSuccess);
        m_SingleEnter = GetTMButton(n_SingleEnter, m_ActivityPanel);
        m_ActivityLeftTimeSp = GetSprite(n_ActivityLeftTimeSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_TimeObj = GetGameObject(n_TimeObj, m_ActivityPanel);

        m_SingleEnter.MouseLeftButtonUp = OnSingleEnterClick;

        InitQQPushComponent();
    }

    /// <summary>
    /// Layout overrides on top of the prefab: moves and widens the entry button, shifts the info
    /// grid, and resizes and moves the help panel's child named bg.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_SingleEnter.transform.localPosition = new Vector3(270, -270, -300);
        m_SingleEnter.pixelSnap = false;
        m_SingleEnter.target.width = 250;
        m_InfoGrid.transform.localPosition = new Vector3(-430, 54, 0);

        m_HelpPanel.transform.Find("bg").GetComponent<UISprite>().width = 800;
        m_HelpPanel.transform.Find("bg").GetComponent<UISprite>().height = 500;
        m_HelpPanel.transform.Find("bg").transform.localPosition = new Vector3(0, -57, 0);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // DayOfWeek numbers Sunday as 0, so Sunday is remapped to 7 to fit the 1-7 numbering used
        // by the day mapping below; for example, Wednesday gives 3 and Sunday gives 7.
        DateTime now = Global.GetCorrectDateTime();
        int val = 0;
        if (now.DayOfWeek == DayOfWeek.Sunday)
            val = 7;
        else
            val = (int)now.DayOfWeek;
        mCurDay = val.ToString();
        // Must follow the mCurDay assignment, because InitData ends with StartCount, which reads
        // mCurDay right away.
        InitData();
    }

    private void InitData()
    {
        // Only the first record is used. With no records the window keeps its defaults and the
        // countdown never starts.
        var voDit = GetVoData(ActivityTeamType.LostCity);
        if (voDit == null || voDit.Count <= 0)
        { 
            return;
        }
        m_CurVO = voDit[0];
        string day = m_CurVO.ActivityDate;
        if (!string.IsNullOrEmpty(day))
        {
            // Each entry appends its day key, and numbers outside 1-7 append nothing but still get
            // a separator. Non-zh text separates entries with '|' and zh text with '、', and the
            // last entry appends the closing key. For example, "1,3" builds prefix + day-1 key +
            // separator + day-3 key + closing key.
            int[] data = ConvertExt.String2IntArray(day, ',');
            if (TMLocalization.CurLanguage != "zh")
            {
                openDateStr = TMLocalization.Get("STR_MEI50");
                if (data != null)
                {
                    for (int index = 0; index < data.Length; index++)
                    {
                        if (data[index] == 1)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUYI51");
                        }
                        else if (data[index] == 2)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUER52");
                        }
                        else if (data[index] == 3)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUSAN53");
                        }
                        else if (data[index] == 4)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUSI54");
                        }
                        else if (data[index] == 5)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUWU55");
                        }
                        else if (data[index] == 6)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOULIU56");
                        }
                        else if (data[index] == 7)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOURI57");
                        }
                        // The closing key takes the place of the separator on the final entry, so
                        // n entries get n-1 separators.
                        if (index == data.Length - 1)
                        {
                            openDateStr += TMLocalization.Get("STR_KAIQI7");
                        }
                        else { openDateStr += "|"; }
                    }
                }
            }
            else
            {
                openDateStr = TMLocalization.Get("STR_MEIZHOU5056");
                if (data != null)
                {
                    for (int index = 0; index < data.Length; index++)
                    {
                        if (data[index] == 1)
                        {
                            openDateStr += TMLocalization.Get("STR_YI1988");
                        }
                        else if (data[index] == 2)
                        {
                            openDateStr += TMLocalization.Get("STR_ER1989");
                        }
                        else if (data[index] == 3)
                        {
                            openDateStr += TMLocalization.Get("STR_SAN1990");
                        }
                        else if (data[index] == 4)
                        {
                            openDateStr += TMLocalization.Get("STR_SI1991");
                        }
                        else if (data[index] == 5)
                        {
                            openDateStr += TMLocalization.Get("STR_WU1992");
                        }
                        else if (data[index] == 6)
                        {
                            openDateStr += TMLocalization.Get("STR_LIU1993");
                        }
                        else if (data[index] == 7)
                        {
                            openDateStr += TMLocalization.Get("STR_QI2665");
                        }
                        if (index == data.Length - 1)
                        {
                            openDateStr += TMLocalization.Get("STR_KAIQI7");
                        }
                        else { openDateStr += "、"; }
                    }
                }
            }
        }

        // The time list and prepare time must be set before StartCount, because its immediate
        // refresh passes both to the time-string helper.
        beginTimeList = UIHelper.ParserTimeListString(m_CurVO.OpenTime);
        PrepareTime = m_CurVO.ReadyTime;
        SetBaseInfo(m_CurVO, true);
        // The hint button is forced visible after SetBaseInfo has run.
        m_BtnHint.gameObject.SetActive(true);
        ShowInfo();
        StartCount();
    }

    /// <summary>
    /// Runs the base close handling, then closes this window explicitly.
    /// </summary>
    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        Close();
    }

    private void ShowInfo()
    {
        if (m_CurVO == null)
        {
            return;
        }
        // Builds four rows keyed 0-3: level range, activity time, player count, and entries used
        // against entries allowed. A missing instance-data entry counts as 0 entries used.
        Dictionary<int, string> dic = new Dictionary<int, string>();

        dic.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI290"), Global.SetLevel(m_CurVO.MinLevel, true, true), Global.SetLevel(m_CurVO.MaxLevel, true, true)));
        dic.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO.HuoDongTime));
        dic.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), m_CurVO.HuoDongNum));
        Server.Data.FuBenData task = Global.GetFuBenData(m_CurVO.HuoDongMap);
        dic.Add(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), task != null ? task.EnterNum : 0, m_CurVO.ActivityTime));

        SetInfoData(dic);
    }

    private void OnSingleEnterClick(GameObject go)
    {
        // The checks run in order, and the first failure shows its hint and stops. Both level
        // bounds are inclusive: with MinLevel 50 and MaxLevel 100, levels 50 and 100 pass while 49
        // and 101 fail.
        if (Global.Data.roleData.Level < m_CurVO.MinLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZUWUFA5268"));
            return;
        }
        if (m_CurVO.MaxLevel < Global.Data.roleData.Level)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJITAIGAOWUFA5269"));
            return;
        }
        // Single entry is refused while the player is in a team.
        if (TeamUIManager.HasTeam)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZUDUIZHUANGTAIWUFA5270"));
            return;
        }
        // Entries used come from the instance data for the activity map, or 0 if there is none.
        // Entry is blocked once they reach ActivityTime; for example, 2 used of 2 allowed blocks
        // it.
        Server.Data.FuBenData task = Global.GetFuBenData(m_CurVO.HuoDongMap);
        int num = task != null ? task.EnterNum : 0;
        if (num >= m_CurVO.ActivityTime)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRUCISHUBUZU5271"));
            return;
        }
        // All client checks have passed, and the enter command carries the role ID as a string.
        SendMessage(TCPGameServerCmds.CMD_SPR_LOSTCITY_ENTER, Global.Data.roleData.RoleID.ToString());
    }

    /// <summary>
    /// Seconds accumulated since the last label refresh; StartCount resets it to 0.
    /// </summary>
    private float m_TimeDelta = 0f;
    private bool m_CountTime = false;
    /// <summary>
    /// Copied from the record's ReadyTime in InitData and handed to the time-string helper on each
    /// refresh.
    /// </summary>
    private int PrepareTime = 0;
    private void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0f;
        if (updateImmediately)
        {
            UpdateOneSec();
        }
    }
    /// <summary>
    /// On weekdays not found in ActivityDate the label shows the open-days text and the helper is
    /// skipped. Otherwise the helper builds the label text and sets isTimeToBegin and crossDay. The
    /// match is a substring test on the raw string, so "1,3,5" contains "3".
    /// </summary>
    private void UpdateOneSec()
    {
        if (m_CurVO == null || null == m_ActivityLeftTimeLb)
        {
            return;
        }
        if (!m_CurVO.ActivityDate.Contains(mCurDay))
        {
            m_ActivityLeftTimeLb.text = openDateStr;
            return;
        }
        if (m_ActivityLeftTimeLb)
        {
            m_ActivityLeftTimeLb.text = ActivityTipManager.GetActivityTimeStr(beginTimeList, PrepareTime, out isTimeToBegin, out crossDay);
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            // Refreshes at most once per frame. Subtracting 1 instead of zeroing keeps the
            // overshoot, so 1.03 becomes 0.03 and the ticks stay near whole seconds. The strict >
            // means an accumulated value of exactly 1.0 waits one more frame.
            if (m_TimeDelta > 1f)
            {
                UpdateOneSec();
                m_TimeDelta -= 1;
            }
        }
        // The group-push cooldown is advanced every frame, whether or not the activity countdown
        // is running.
        UpdateQQPush(deltaTime);
    }


    #region QQ群提醒相关

    protected const string n_BtnQQPush = "BtnQQPush";
    protected const string n_CoolDownLb = "CoolDownLb";
    protected const string n_RemindTimesLb = "RemindTimesLb";
    protected const string n_CoolDownObj = "CoolDownObj";
    protected TMButton m_BtnQQPush;
    protected UILabel m_CoolDownLb;
    protected UILabel m_RemindTimesLb;
    protected GameObject m_CoolDownObj;
    /// <summary>
    /// Frame deltas accumulated toward the next cooldown refresh; they only advance while
    /// m_QQPushCountting is true.
    /// </summary>
    private float m_QQPushTimeDelta = 0f;
    private bool m_QQPushCountting = false;
    /// <summary>
    /// Send time received through RefreshQQPushInfo; the cooldown is measured from it against the
    /// corrected current time.
    /// </summary>
    private DateTime m_LastSendTime;
    /// <summary>
    /// Wires the push button to request a send for this activity and looks up the cooldown and
    /// count widgets. It shows the button's parent only when group push is open, and in that case
    /// also requests the current push info.
    /// </summary>
    void InitQQPushComponent()
    {
        m_BtnQQPush = GetTMButton(n_BtnQQPush, m_ActivityPanel);
        m_BtnQQPush.MouseLeftButtonUp = (obj) =>
        {
            ShareManager.RequestSendQQPush(ShareManager.QQPushFunction.LostCity);
        };
        m_CoolDownLb = GetLabel(n_CoolDownLb, m_ActivityPanel);
        m_RemindTimesLb = GetLabel(n_RemindTimesLb, m_ActivityPanel);
        m_CoolDownObj = GetGameObject(n_CoolDownObj, m_ActivityPanel);
        var parentGo = m_BtnQQPush.transform.parent.gameObject;
        if (ShareManager.IsQQGroupPushOpen)
        {
            ShareManager.RequestQQPushInfo(ShareManager.QQPushFunction.LostCity);//发送请求
            parentGo.SetActive(true);
        }
        else
        {
            parentGo.SetActive(false);
        }

    }

    void UpdateQQPush(float deltaTime)
    {
        if (m_QQPushCountting)
        {
            m_QQPushTimeDelta += deltaTime;
            // Unlike the activity timer, this fires at exactly 1 second and resets to 0, dropping
            // any overshoot.
            if (m_QQPushTimeDelta >= 1f)
            {
                m_QQPushTimeDelta = 0f;
                UpdateQQPushCoolDown();
            }
        }
    }
    /// <summary>
    /// 更新QQ群分享界面信息
    /// </summary>
    private void UpdateQQPushCoolDown()
    {
        System.TimeSpan coolDownTs;
        // While still within the send interval, the label shows the remaining time, interval minus
        // elapsed, truncated to whole seconds: an interval of 300 with 120.6 seconds elapsed shows
        // 179. Once the interval has passed, the cooldown widget is hidden and stops ticking.
        if (CheckQQPushCountDown(out coolDownTs))
        {
            m_CoolDownLb.text = UIHelper.FormatSecs((long)(ShareManager.SEND_QQGROUPMSG_INTERVAL - (float)coolDownTs.TotalSeconds), "-");
        }
        else
        {
            HideQQPushCount();
        }
    }

    /// <summary>
    /// Always sets ts to the time elapsed since m_LastSendTime. It returns true while that time is
    /// at most the interval, so exactly the interval still counts as cooling down, and a send time
    /// in the future gives negative elapsed time and also returns true.
    /// </summary>
    private bool CheckQQPushCountDown(out System.TimeSpan ts)
    {
        ts = Global.GetCorrectDateTime() - m_LastSendTime;
        if (ts.TotalSeconds > ShareManager.SEND_QQGROUPMSG_INTERVAL)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Turns on cooldown ticking and shows its widget. With updateImmediately the label is filled
    /// at once, and that can hide the widget again straight away if the interval has already
    /// passed.
    /// </summary>
    private void ShowQQPushCount(bool updateImmediately = true)
    {
        m_QQPushCountting = true;
        m_CoolDownObj.SetActive(true);
        if (updateImmediately)
        {
            UpdateQQPushCoolDown();
        }
    }

    private void HideQQPushCount()
    {
        m_QQPushCountting = false;
        m_CoolDownObj.SetActive(false);
    }

    /// <summary>
    /// Stores the send time and restarts the cooldown display, then formats maxTimes minus
    /// remindTimes together with maxTimes; for example, a maximum of 3 and remindTimes 1 gives 2
    /// and 3.
    /// </summary>
    public void RefreshQQPushInfo(int remindTimes, DateTime lastSendTime)
    {
        m_LastSendTime = lastSendTime;
        ShowQQPushCount(true);
        int maxTimes = ShareManager.GetQQGRoupPushMaxTimes(ShareManager.QQPushFunction.LostCity);
        m_RemindTimesLb.text = string.Format(TMLocalization.Get("STR_SHIYONG242"), maxTimes - remindTimes, maxTimes);
    }

    #endregion
}
