/*
 * Shows the lost-tower activity window with both single and team entry. On load it computes the
 * weekday first, and then InitData takes the first record, builds the open-days text, fills the
 * info rows and starts a once-per-second refresh of the time label. That refresh is the only place
 * isTimeToBegin is set, and both entry handlers refuse to act while it is false. Single entry
 * enters the activity map directly; team entry hands off to the team manager and closes the
 * window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

public class ActivityLostTowerUILogic : ActivityShowUIBaseLogic
{
    /// <summary>
    /// Parsed from the record's OpenTime in InitData and passed to the time-string helper on every
    /// refresh.
    /// </summary>
    protected List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();
    private string openDateStr = string.Empty;
    /// <summary>
    /// Today's weekday as text, from 1 for Monday to 7 for Sunday, compared as a substring of
    /// ActivityDate.
    /// </summary>
    private string mCurDay = string.Empty;
    protected const string n_SingleEnter = "SingleEnter";
    protected const string n_TeamEnter = "TeamEnter";
    protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected const string n_TimeObj = "TimeObj";
    protected TMButton m_SingleEnter;
    /// <summary>
    /// Team-entry button, wired to OnTeamEnterClick in InitializeComponent.
    /// </summary>
    protected TMButton m_TeamEnter;
    protected UISprite m_ActivityLeftTimeSp;
    protected UILabel m_ActivityLeftTimeLb;
    protected GameObject m_TimeObj;
    protected ActivityAllVO m_CurVO;
    private bool crossDay;

    /// <summary>
    /// Gate for both entry handlers. It holds the value from the most recent refresh on an activity
    /// day, and false if there has been none.
    /// </summary>
    protected bool isTimeToBegin;

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_LOSTTOWER_PATH;
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LostTower;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_SingleEnter = GetTMButton(n_SingleEnter, m_ActivityPanel);
        m_TeamEnter = GetTMButton(n_TeamEnter, m_ActivityPanel);
        m_ActivityLeftTimeSp = GetSprite(n_ActivityLeftTimeSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_TimeObj = GetGameObject(n_TimeObj, m_ActivityPanel);

        m_SingleEnter.MouseLeftButtonUp = OnSingleEnterClick;
        m_TeamEnter.MouseLeftButtonUp = OnTeamEnterClick;
    }

    /// <summary>
    /// Only the help panel's bg sprite width is changed; the rest of the prefab layout stays as it
    /// is.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_HelpPanel.transform.Find("bg").GetComponent<UISprite>().width = 600;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // Sunday (0 in DayOfWeek) becomes 7, and every other day keeps its number, so Monday is 1.
        DateTime now = Global.GetCorrectDateTime();
        int val = 0;
        if (now.DayOfWeek == DayOfWeek.Sunday)
            val = 7;
        else
            val = (int)now.DayOfWeek;
        mCurDay = val.ToString();
        // mCurDay must be set first, because InitData ends with an immediate label refresh that
        // reads it.
        InitData();
    }

    private void InitData()
    {
        // Only the first record is used; with none, no info is shown, the countdown never starts
        // and isTimeToBegin stays false.
        var voDit = GetVoData(ActivityTeamType.LostTower);
        if (voDit == null || voDit.Count <= 0)
        { 
            return;
        }
        m_CurVO = voDit[0];
        string day = m_CurVO.ActivityDate;
        if (!string.IsNullOrEmpty(day))
        {
            // Each entry appends its day key, with '|' between entries for non-zh text and '、' for
            // zh text, and the closing key after the last entry. For example, "2,6" gives prefix +
            // day-2 key + separator + day-6 key + closing key; a number outside 1-7 adds only its
            // separator.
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
                        // The last entry gets the closing key instead of a separator.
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

        // Both time inputs must be in place before StartCount, whose first refresh uses them.
        beginTimeList = UIHelper.ParserTimeListString(m_CurVO.OpenTime);
        PrepareTime = m_CurVO.ReadyTime;
        SetBaseInfo(m_CurVO, true);
        m_BtnHint.gameObject.SetActive(true);
        ShowInfo();
        StartCount();
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        Close();
    }

    /// <summary>
    /// Rows 0-3 hold the level range, time, player count and entries used against ActivityTime,
    /// with 0 used when no instance data exists.
    /// </summary>
    private void ShowInfo()
    {
        if (m_CurVO == null)
        {
            return;
        }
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
        // A true result from the function-forbid check for 6004 ends the handler without any hint
        // shown here.
        if (Global.IsForbidFun(6004, true))
        {
            return;
        }
        // Uses the flag from the last refresh, so clicking before any in-time refresh shows the
        // not-in-time hint.
        if (!isTimeToBegin)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHIHUODONG5077"));
            return;
        }
        // Both level bounds are inclusive: a level equal to MinLevel or MaxLevel passes.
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
        // Entries used are read from the instance data for the activity map, or 0 if absent; entry
        // is refused once they reach ActivityTime, e.g. 1 used with ActivityTime 1.
        Server.Data.FuBenData task = Global.GetFuBenData(m_CurVO.HuoDongMap);
        int num = task != null ? task.EnterNum : 0;
        if (num >= m_CurVO.ActivityTime)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRUCISHUBUZU5271"));
            return;
        }
        // All checks have passed, so the player enters the activity map directly; unlike team
        // entry, this window stays open.
        GameInstance.Game.SpriteEnterFuBen(m_CurVO.HuoDongMap);
    }

    private void OnTeamEnterClick(GameObject go)
    {
        if (Global.IsForbidFun(6004, true))
        {
            return;
        }
        // Outside a Normal scene class, team entry is blocked unless the normalmapteamlimit system
        // parameter is exactly 1.
        if (Global.GetMapSceneUIClass() != SceneUIClasses.Normal && ConfigSystemParam.GetSystemParamIntByName("normalmapteamlimit") != 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_FEIYEWAIDITUBU280"));
            return;
        }
        // Being signed up with either of the two managers checked here blocks team entry, each
        // with its own hint.
        if (TieXueLuJingManager.IsSignUp)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAICANJIATIEXUE5272"));
            return;
        }
        if (DragonBattleManager.IsSignUp)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAICANJIAZHENGZHAN5273"));
            return;
        }
        if (!isTimeToBegin)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHIHUODONG5077"));
            return;
        }
        // A team must exist before level is checked, and the leader check comes after level, so a
        // non-leader below the minimum level sees the level hint first.
        if (!TeamUIManager.HasTeam)
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGXIANCHUANGJIANYIGE5274"));
            return;
        }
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
        // Only the team leader can start team entry.
        if (!TeamUIManager.IsMeLeader)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGNENGGOU5275"));
            return;
        }
        // Only the local player's own entry count is checked here.
        Server.Data.FuBenData task = Global.GetFuBenData(m_CurVO.HuoDongMap);
        int num = task != null ? task.EnterNum : 0;
        if (num >= m_CurVO.ActivityTime)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRUCISHUBUZU5271"));
            return;
        }
        // Hands off to the team manager with the fixed argument 21, then closes this window.
        TeamUIManager.TeamEnterHandler(21);
        Close();
    }

    private float m_TimeDelta = 0f;
    private bool m_CountTime = false;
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
    /// On days not in ActivityDate the label shows the open-days text and isTimeToBegin is left
    /// unchanged. Otherwise the helper sets the label, isTimeToBegin and crossDay.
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
            // Subtracting 1 keeps the overshoot, so 1.04 becomes 0.04 and the refreshes stay close
            // to whole seconds; exactly 1.0 waits for the next frame.
            if (m_TimeDelta > 1f)
            {
                UpdateOneSec();
                m_TimeDelta -= 1;
            }
        }
    }

}
