/*
 * Drives the activity window for the ChiSeYaoSai team type. On load it fetches that team's config
 * rows, takes the first whose level range contains the player's level, fills the info rows and
 * base info, and builds a text listing the weekdays the activity opens. A once-per-second refresh
 * then shows either the countdown string from ActivityTipManager on an open weekday, or that
 * weekday text on other days. The enter button runs an NPC script unless a forbid check or
 * Global.isKuaFuMap() blocks it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AldaRix.GameEngine;
using AldaRix.Common;
using AldaRix.GameFramework;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

public class ActivityChiSeYaoSaiUILogic : ActivityShowUIBaseLogic
{
    #region PreDeclare
    protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";

    protected UISprite m_ActivityLeftTimeSp;
    protected UILabel m_ActivityLeftTimeLb;

    private float m_TimeDelta = 0f;
    private bool m_CountTime = false;
    #endregion


    private ListView<ActivityAllVO> m_VoDatas;
    private ActivityAllVO vo;

    int PrepareTime;//活动前准备时间 单位秒
    List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();//活动具体开始信息
    private int _mapCode;
    /// <summary>
    /// Weekday numbers 1–7 parsed from ActivityDate, with 7 meaning Sunday to match UpdateOneSec.
    /// It is null until InitData finds a matching row, and empty when ActivityDate is empty.
    /// </summary>
    protected int[] openDate = null;
    /// <summary>
    /// Display text of the open weekdays. It stays empty when no row matches or ActivityDate is
    /// empty, and then the countdown label is always blank, because bdate is true only for a listed
    /// weekday.
    /// </summary>
    protected string openDateStr = string.Empty;
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ChiSeYaoSai;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        base.Open();
    }

    #region InitializeComponent
    /// <summary>
    /// Clears the ChiSeYaoShai tip flag as soon as the window is built, then binds the countdown
    /// widgets.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ChiSeYaoShai, false);

        m_ActivityLeftTimeSp = GetSprite(n_ActivityLeftTimeSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
    }
    protected override void InitializeComponent_Local()
    {
        m_BtnEnter.transform.localPosition = new Vector3(270f, -270, -300f);
        m_InfoGrid.transform.localPosition = new Vector3(-430f, 33f, 0f);
        m_BtnHint.transform.localPosition = new Vector3(0f, 187f, -300f);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // The config rows must be loaded before InitData. InitData must precede StartCount,
        // because UpdateOneSec reads openDate, openDateStr, beginTimeList and PrepareTime.
        m_VoDatas = ActivityShowUIBaseLogic.GetVoData(ActivityTeamType.ChiSeYaoSai);
        SetDescWidth(600);
        GameInstance.Game.SpriteGetTheKingOfPKActivityInfoCmd();
        InitData();
        StartCount();
    }

    protected override void OnBtnCloseClick(GameObject obj)
    {
        base.OnBtnCloseClick(obj);
        Close();
    }

    /// <summary>
    /// Does nothing when Global.IsForbidFun(2911) is true, and shows a hint instead while
    /// Global.isKuaFuMap() is true. Otherwise it runs the NPC script with -1 as its first argument.
    /// </summary>
    protected override void OnBtnEnterClick(GameObject obj)
    {
        if (Global.IsForbidFun(2911))
        {
            return;
        }
        if (Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        GameInstance.Game.SpriteRunNPCScript(-1, 400);
    }
    #endregion //InitializeComponent

    public override string GetPrefabPath()
    {
        return UIConst.UI_CHISEYAOSAIACTIVITY_PATH;
    }

    #region Open & Close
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
    /// Refreshes once more than a second has accumulated, subtracting one so the remainder carries
    /// over (1.2 s leaves 0.2 s); at most one refresh happens per frame.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            if (m_TimeDelta > 1f)
            {
                UpdateOneSec();
                --m_TimeDelta;
            }
        }
    }

    /// <summary>
    /// Drops the config rows and stops the countdown before the base close runs.
    /// </summary>
    public override void Close()
    {
        m_VoDatas = null;
        m_CountTime = false;
        m_TimeDelta = 0f;

        base.Close();
    }

    #endregion //Open & Close

    /// <summary>
    /// Stops at the first row whose MinLevel..MaxLevel range, both ends included, holds the
    /// player's level. If no row matches, vo, openDate, the timing fields and the info rows are
    /// left unset.
    /// </summary>
    private void InitData()
    {
        if (m_VoDatas != null)
        {
            for (int i = 0; i < m_VoDatas.Count; i++)
            {
                if (m_VoDatas[i].MaxLevel >= Global.Data.roleData.Level && m_VoDatas[i].MinLevel <= Global.Data.roleData.Level)
                {
                    vo = m_VoDatas[i];
                    Dictionary<int, string> infoDataDic = new Dictionary<int, string>();

                    infoDataDic.Add(1, TMLocalization.Get("STR_JINRUDENGJI5218") + Global.SetLevel(m_VoDatas[i].MinLevel, true) + "-" + Global.SetLevel(m_VoDatas[i].MaxLevel, true));
                    infoDataDic.Add(2, TMLocalization.Get("STR_HUODONGSHIJIAN5219") + m_VoDatas[i].HuoDongTime);
                    infoDataDic.Add(3, TMLocalization.Get("STR_HUODONGRENSHU5220") + m_VoDatas[i].HuoDongNum);
                    SetInfoData(infoDataDic);

                    // The preparation time and the parsed open-time pairs are passed to
                    // ActivityTipManager.GetActivityTimeStr on every tick.
                    PrepareTime = vo.ReadyTime;
                    beginTimeList = UIHelper.ParserTimeListString(vo.OpenTime);
                    SetBaseInfo(vo);

                    string strDate = vo.ActivityDate;
                    if (string.IsNullOrEmpty(strDate))
                    {
                        openDate = new int[0];
                    }
                    else
                    {
                        // ActivityDate is a comma-separated list of weekday numbers.
                        openDate = AldaRix.GameEngine.Common.ConvertExt.String2IntArray(strDate, ',');

                        // Builds the weekday text two ways. Languages other than "zh" join the
                        // weekday texts with '|', and "zh" joins them with '、'; both start with a
                        // prefix text and end with a closing text. Example in "zh" with "1,3,7":
                        // prefix + text(1) + '、' + text(3) + '、' + text(7) + closing. A number
                        // outside 1–7 adds no weekday text but still gets a separator.
                        if (TMLocalization.CurLanguage != "zh")
                        {
                            openDateStr = TMLocalization.Get("STR_MEI50");
                            if (openDate != null)
                            {
                                for (int s = 0; s < openDate.Length; s++)
                                {
                                    if (openDate[s] == 1)
                                    {
                                        openDateStr += TMLocalization.Get("STR_ZHOUYI51");
                                    }
                                    else if (openDate[s] == 2)
                                    {
                                        openDateStr += TMLocalization.Get("STR_ZHOUER52");
                                    }
                                    else if (openDate[s] == 3)
                                    {
                                        openDateStr += TMLocalization.Get("STR_ZHOUSAN53");
                                    }
                                    else if (openDate[s] == 4)
                                    {
                                        openDateStr += TMLocalization.Get("STR_ZHOUSI54");
                                    }
                                    else if (openDate[s] == 5)
                                    {
                                        openDateStr += TMLocalization.Get("STR_ZHOUWU55");
                                    }
                                    else if (openDate[s] == 6)
                                    {
                                        openDateStr += TMLocalization.Get("STR_ZHOULIU56");
                                    }
                                    else if (openDate[s] == 7)
                                    {
                                        openDateStr += TMLocalization.Get("STR_ZHOURI57");
                                    }

                                    if (s == openDate.Length - 1)
                                    {
                                        openDateStr += TMLocalization.Get("STR_KAIQI7");
                                    }
                                    else
                                    {
                                        openDateStr += "|";
                                    }
                                }
                            }
                        }
                        else
                        {
                            openDateStr = TMLocalization.Get("STR_MEIZHOU5056");
                            if (openDate != null)
                            {
                                for (int s = 0; s < openDate.Length; s++)
                                {
                                    if (openDate[s] == 1)
                                    {
                                        openDateStr += TMLocalization.Get("STR_YI1988");
                                    }
                                    else if (openDate[s] == 2)
                                    {
                                        openDateStr += TMLocalization.Get("STR_ER1989");
                                    }
                                    else if (openDate[s] == 3)
                                    {
                                        openDateStr += TMLocalization.Get("STR_SAN1990");
                                    }
                                    else if (openDate[s] == 4)
                                    {
                                        openDateStr += TMLocalization.Get("STR_SI1991");
                                    }
                                    else if (openDate[s] == 5)
                                    {
                                        openDateStr += TMLocalization.Get("STR_WU1992");
                                    }
                                    else if (openDate[s] == 6)
                                    {
                                        openDateStr += TMLocalization.Get("STR_LIU1993");
                                    }
                                    else if (openDate[s] == 7)
                                    {
                                        openDateStr += TMLocalization.Get("STR_QI2665");
                                    }

                                    if (s == openDate.Length - 1)
                                    {
                                        openDateStr += TMLocalization.Get("STR_KAIQI7");
                                    }
                                    else
                                    {
                                        openDateStr += "、";
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Splits LastPlayerNum on '|' into a first count a and a total b. An a of -1 or 0 gives "b/b",
    /// and any other a gives "(b−a)/b", so "3|10" gives "7/10". Both parts must be integer text for
    /// int.Parse, and an empty strName is replaced by the localized none text.
    /// </summary>
    public void NotifyHuoDongData(string nSelfScore, int nEnterNum, string strName, string LastPlayerNum)
    {
        string pmrName = string.Empty;
        if (strName.Equals(string.Empty))
        {
            pmrName = DalbeNo.GetStringByLocalization("STR_Common_None");
        }
        else
        {
            pmrName = strName;
        }
        string pmrNum = string.Empty;
        int num = int.Parse(LastPlayerNum.Split('|')[0]);
        if (num == -1 || num==0)
        {
            pmrNum = LastPlayerNum.Split('|')[1] + "/" + LastPlayerNum.Split('|')[1];
        }
        else
        {
            pmrNum = (int.Parse(LastPlayerNum.Split('|')[1]) - num).ToString() + "/" + LastPlayerNum.Split('|')[1];
        }
    }

    /// <summary>
    /// Maps DayOfWeek to 1–7 with Sunday as 7 so it can be compared with openDate. The countdown
    /// text is shown only when today is an open weekday and GetActivityTimeStr reports showDt
    /// false; otherwise the weekday text is shown.
    /// </summary>
    private void UpdateOneSec()
    {

        bool showZero = false;
        DateTime now = Global.GetCorrectDateTime();
        int weekDay = 0;
        if (now.DayOfWeek == DayOfWeek.Sunday)
        {
            weekDay = 7;
        }
        else
        {
            weekDay = (int)(now.DayOfWeek);
        }
        bool bdate = false;
        for (int j = 0; openDate != null && j < openDate.Length; j++)
        {
            if (openDate[j] == weekDay)
            {
                bdate = true;
                break;
            }
        }

        bool showDt = false;
        string strtimeshow = ActivityTipManager.GetActivityTimeStr(beginTimeList, PrepareTime, out showZero, out showDt);
        if (bdate && !showDt)
        {
            m_ActivityLeftTimeLb.text = strtimeshow;
        }
        else
        {
            m_ActivityLeftTimeLb.text = openDateStr;
        }
    }
}
