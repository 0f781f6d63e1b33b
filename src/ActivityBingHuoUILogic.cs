/*
 * Runs a matchmaking activity window. On setup it picks the activity config entry that matches the
 * player's level, fills four info rows, builds a text listing the weekdays it opens, and sends a
 * server-info request. Update adds up frame time and calls UpdateOneSec about once a second; that
 * method shows either the next session time or the weekday text. SetUIInfo takes server values,
 * rewrites the info rows and, through SetUIJoinType, switches between the Enter and Cancel
 * buttons. Enter and Cancel send join or leave requests through WangZheXiaGuManager, and the store
 * button swaps this window for a store window that reopens this one when it closes.
 */
using System;
using System.Collections.Generic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using AldaRix.GameEngine;
using Client;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Common;
using AldaRix.Common;

public class ActivityBingHuoUILogic : ActivityShowUIBaseLogic
{
    protected const string n_BtnCancel = "BtnCancel";
    protected const string n_BtnStore = "BtnStore";
    protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected const string n_InfoTitleLbEx1 = "InfoTitleLbEx1";
    protected const string n_InfoTitleLbEx2 = "InfoTitleLbEx2";
    
    protected TMButton m_BtnCancel;
    protected TMButton m_BtnStore;
    protected TMButton m_ZuDuiEnter;
    protected UISprite m_ActivityLeftTimeSp;
    protected UILabel m_ActivityLeftTimeLb;
    protected UILabel m_InfoTitleLbEx1;

    protected UILabel m_InfoTitleLbEx2;

    /// <summary>
    /// Seconds gathered since the last one-second tick; it only grows while m_CountTime is true.
    /// </summary>
    protected float m_TimeDelta = 0;

    protected bool m_CountTime = false;
    /// <summary>
    /// 开始时间，分钟
    /// </summary>
    protected int PrepareTime = 0;

    protected int mMaxTimes = 0;//每天进入次数上限
    protected int[] openDate;//每周开启日
    protected string openDateStr = string.Empty;//开启日字符串(由活动开始日期字段转化而来)

    protected ActivityAllVO m_CurVO;
    /// <summary>
    /// Set in SetUIInfo as the config's ActivityTime minus the lastTimes value the server reports.
    /// </summary>
    protected int curEnterTime= 0;//当前进入次数
    protected int maxEnterTime =0;//最大进入次数

    /// <summary>
    /// Start-time pairs parsed from the config's OpenTime and passed to
    /// ActivityTipManager.GetActivityTimeStr on every tick.
    /// </summary>
    protected List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();
    private static Action bxh;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_WangZheXiaGu;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// InitData runs before RequestData, so m_CurVO and the weekday text are ready before the
    /// server request goes out. The store and team-entry buttons start hidden; InitData shows the
    /// team button only when open weekdays are configured.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_BtnCancel = GetTMButton(n_BtnCancel, m_ActivityPanel);
        m_BtnStore = GetTMButton(n_BtnStore);
        m_ZuDuiEnter = GetTMButton("ZuDuiEnter");
        m_ActivityLeftTimeSp = GetSprite(n_ActivityLeftTimeSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_InfoTitleLbEx1 = GetLabel(n_InfoTitleLbEx1, m_ActivityPanel);
        m_InfoTitleLbEx2 = GetLabel(n_InfoTitleLbEx2, m_ActivityPanel);

        m_BtnCancel.MouseLeftButtonUp = OnBtnCancelClick;
        m_BtnStore.MouseLeftButtonUp = OnBtnStoreClick;
        m_BtnStore.gameObject.SetActive(false);
        m_ZuDuiEnter.MouseLeftButtonUp = OnBtnZuDuiClick;
        m_ZuDuiEnter.Label.text = TMLocalization.Get("STR_ZUDUIJINRU33");
        m_ZuDuiEnter.gameObject.SetActive(false);


        m_BtnEnter.Label.text = TMLocalization.Get("STR_KAISHIPIPEI5207");
        m_BtnCancel.Label.text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
        InitData();
        RequestData();
    }

    /// <summary>
    /// Fixed layout: the Enter and team-entry buttons sit side by side at y -268, each 210 wide, at
    /// x 130 and x 360.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_BtnEnter.pixelSnap = false;
        m_BtnEnter.target.width = 210;
        m_BtnEnter.transform.localPosition = new UnityEngine.Vector3(130f, -268f, -300f);
        m_ZuDuiEnter.transform.localPosition = new UnityEngine.Vector3(360f, -268f, -300f);
        m_ZuDuiEnter.pixelSnap = false;
        m_ZuDuiEnter.target.width = 210;
        m_BtnHint.transform.localPosition = new Vector3(-30f, 187f, -300f);
        m_HelpPanel.transform.Find("Sprite").GetComponent<UISprite>().width = 800;
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().width = 500;
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().border = new Vector4(100, 100, 0, 0);
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            // Subtracting 1 keeps the leftover time, so ticks do not drift. With 0.4 s frames the
            // sum goes 0.4, 0.8, 1.2, a tick fires, and 0.2 carries over. The test is strict, so a
            // sum of exactly 1.0 waits one more frame.
            if (m_TimeDelta > 1)
            {
                UpdateOneSec();
                m_TimeDelta -= 1;
            }
        }
    }

    public override void Close()
    {
        // Stops the countdown and clears the sum, so a reopened window starts counting from zero.
        m_CountTime = false;
        m_TimeDelta = 0;
        base.Close();
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_BINGHUO_PATH;
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_WangZheXiaGu, false, false, true, true);
        
    }

    protected override void OnColliderClick(GameObject go)
    {
        base.OnColliderClick(go);
        MainUILogic main_ui = GameUIFrameLogic.GetInstance().m_MainUILogic;
        // The main camera is turned back on only when the main UI is open, its panel is active and
        // a main camera exists.
        if (main_ui != null && main_ui.isOpen() &&
            main_ui.aTmUIPanel != null && main_ui.aTmUIPanel.gameObject.activeSelf &&
            Global.MainCamera != null)
        {

            Global.MainCamera.enabled = true;
        }
    }
    protected override void OnBtnEnterClick(GameObject go)
    {
        // On a cross-server map the join is refused with a hint and the window stays open;
        // otherwise a join request goes out and the window closes.
        if (Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        JoinHandle(true, true);
        Close();
    }

    protected virtual void JoinHandle(bool isJoin, bool checkInTeam = true)
    {
        // Does nothing unless Global.Data.PlayGame is true. isJoin true asks to join, and false,
        // sent by the Cancel button, asks to leave.
        if (!Global.Data.PlayGame)
            return;

        WangZheXiaGuManager.RequestJoin(isJoin);
    }

    protected void StartCount(bool updateImmediately = true)
    {
        // Resets the sum so the first timed tick comes a full second after the start;
        // updateImmediately fills the label at once instead of after that wait.
        m_CountTime = true;
        m_TimeDelta = 0;
        if (updateImmediately)
            UpdateOneSec();
    }

    protected virtual void InitData()
    {
        PrepareTime = 0;

        // The first entry covering the player's level is used. If none matches, the method returns
        // here, so no rows are set and the countdown never starts.
        m_CurVO = GetXmlDataByLv(Global.Data.roleData.Level);
        if (m_CurVO ==null)
            return;

        // Keys 0 to 3 are row indexes; SetUIInfo later overwrites the same rows through
        // ModifyInfoData.
        Dictionary<int, string> r_leftdic = new Dictionary<int, string>();
        // Only the level row is guarded. If formatting it throws, an error is logged and row 0 is
        // left out.
        try
        {
            if (m_CurVO.MaxLevel == -1)
            {
                r_leftdic.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJIYISHANG287"), Global.SetLevel(m_CurVO.MinLevel)));
            }
            else
            {
                r_leftdic.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(m_CurVO.MinLevel), Global.SetLevel(m_CurVO.MaxLevel)));
            }
        }
        catch
        {
            MUDebug.LogError("BingHuo.xml战斗力区间配置错了");
        }
        r_leftdic.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO.HuoDongTime));
        r_leftdic.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), m_CurVO.HuoDongNum));
        // The entry-count row shows a "0" placeholder until SetUIInfo supplies real counts.
        r_leftdic.Add(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5212"), "0"));

        int upPlayer = System.Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("BingHuoPlayers", true));

        #region 处理后台传进来的开启日   和   判断下一波战场时间
        // Weekdays come as comma-separated numbers, 1 to 7, where 7 is Sunday.
        string m_openDate = m_CurVO.ActivityDate;
        if (string.IsNullOrEmpty(m_openDate))
        {
            openDate = new int[0];
        }
        else
        {
            openDate = ConvertExt.String2IntArray(m_openDate, ',');
            // Non-Chinese text uses "|" between days and Chinese uses "、". For example, "1,3,5"
            // gives the prefix, then Monday|Wednesday|Friday, then the opening suffix. A number
            // outside 1 to 7 adds no day name but still adds a separator.
            if (TMLocalization.CurLanguage != "zh")
            {
                openDateStr = TMLocalization.Get("STR_MEI50");
                if (openDate != null)
                {
                    for (int i = 0; i < openDate.Length; i++)
                    {
                        if (openDate[i] == 1)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_ZHOUYI51");
                        }
                        else if (openDate[i] == 2)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_ZHOUER52");
                        }
                        else if (openDate[i] == 3)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_ZHOUSAN53");
                        }
                        else if (openDate[i] == 4)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_ZHOUSI54");
                        }
                        else if (openDate[i] == 5)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_ZHOUWU55");
                        }
                        else if (openDate[i] == 6)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_ZHOULIU56");
                        }
                        else if (openDate[i] == 7)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_ZHOURI57");
                        }
                        if (i == openDate.Length - 1)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_KAIQI7");
                        }
                        else
                        {
                            openDateStr = openDateStr + "|";
                        }
                    }
                }
            }
            else
            {
                openDateStr = TMLocalization.Get("STR_MEIZHOU5056");
                if (openDate != null)
                {
                    for (int i = 0; i < openDate.Length; i++)
                    {
                        if (openDate[i] == 1)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_YI1988");
                        }
                        else if (openDate[i] == 2)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_ER1989");
                        }
                        else if (openDate[i] == 3)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_SAN1990");
                        }
                        else if (openDate[i] == 4)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_SI1991");
                        }
                        else if (openDate[i] == 5)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_WU1992");
                        }
                        else if (openDate[i] == 6)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_LIU1993");
                        }
                        else if (openDate[i] == 7)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_QI2665");
                        }
                        if (i == openDate.Length - 1)
                        {
                            openDateStr = openDateStr + TMLocalization.Get("STR_KAIQI7");
                        }
                        else
                        {
                            openDateStr = openDateStr + "、";
                        }
                    }
                }
            }
            //是否有队伍入口的显示
            m_ZuDuiEnter.gameObject.SetActive(true);
        }

        #endregion
        SetInfoData(r_leftdic);

        //获取参数表中的每日最多进入的次数   int
        mMaxTimes = System.Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("BingHuoTimes", true));
        ConfigMisc.LoadActivityTipCfg();
        beginTimeList = UIHelper.ParserTimeListString(m_CurVO.OpenTime);
        SetBaseInfo(m_CurVO);

        StartCount();
    }

    /// <summary>
    /// Maps DayOfWeek onto the config's 1 to 7 numbering, so Sunday (0) becomes 7 and Wednesday
    /// stays 3. If today is an open day and GetActivityTimeStr reports a time, that time is shown;
    /// otherwise the weekday text is. Nothing happens if the label is missing.
    /// </summary>
    void UpdateOneSec()
    {
        //倒计时
        bool showCD = false;
        if (m_ActivityLeftTimeLb)
        {
            
            DateTime dd = Global.GetCorrectDateTime();
            int currDay = 0;
            if (dd.DayOfWeek == DayOfWeek.Sunday)
            {
                currDay = 7;
            }
            else
            {
                currDay = (int)dd.DayOfWeek;
            }
            bool canOpenToday = false;
            //判断当天是否是开启日
            for (int i = 0; i < openDate.Length; i++)
            {
                if (openDate[i] == currDay)
                {
                    canOpenToday = true;
                    break;
                }
            }

            //需要获取下一波战场时间
            bool isNullOrEmpty = false;
            string Begintime = ActivityTipManager.GetActivityTimeStr(beginTimeList, PrepareTime, out showCD, out isNullOrEmpty);
            if (canOpenToday && !isNullOrEmpty)
            {
                m_ActivityLeftTimeLb.text = Begintime;
            }
            else
            {
                m_ActivityLeftTimeLb.text = openDateStr;
            }
        }

    }

    void OnBtnCancelClick(GameObject go)
    {
        JoinHandle(false, true);
    }
    /// <summary>
    /// This window closes and the store opens. If the store instance is open, it gets SetStore(800,
    /// -1). A close callback registered on the store reopens this window type when the store is
    /// dismissed.
    /// </summary>
    public virtual void OnBtnStoreClick(GameObject obj)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_BaseStore, true, true, true, true);
        Close();
        GameStoreBaseUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic; 
        if (win != null && win.isOpen())
        {
            win.SetStore(800, -1);
        }
        DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindow_BaseStore, delegate
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_WangZheXiaGu, true, true, true, true);
        });
    }
    /// <summary>
    /// An empty hook; in this class the team-entry click does nothing.
    /// </summary>
    protected virtual void OnBtnZuDuiClick(GameObject obj) {
    }
    //请求  远端对象数据
    public virtual void RequestData()
    {
        WangZheXiaGuManager.RequestServerInfo();
    }

    /// <summary>
    /// When the player has no team, Enter shows if the player is not signed up and Cancel shows if
    /// they are. In a team, both buttons are left as they are. RefreshMatchState runs either way.
    /// </summary>
    public void SetUIJoinType(bool isJoin)
    {
        if (!TeamUIManager.HasTeam)
        {
            m_BtnEnter.gameObject.SetActive(!isJoin);
            m_BtnCancel.gameObject.SetActive(isJoin);
        }
        
        RefreshMatchState();
    }

    //刷新匹配按钮
    public virtual void RefreshMatchState()
    {
       
    }
    
    /// <summary>
    /// Returns at once if InitData found no config entry. Otherwise it rewrites rows 0 to 3 with
    /// the same keys InitData used.
    /// </summary>
    public void SetUIInfo(int myLastScore, int myMaxScore, string serverMaxScorePlayerName, int serverMaxScore, int lastTimes, bool signUpState)
    {
        if (m_CurVO == null)
            return;

        string maxScore = !string.IsNullOrEmpty(serverMaxScorePlayerName) ? string.Format("{0}    {1}", serverMaxScorePlayerName, serverMaxScore) : string.Format("{0}", serverMaxScore);
        try
        {
            if (m_CurVO.MaxLevel == -1)
            {
                ModifyInfoData(0, string.Format(TMLocalization.Get("STR_JINRUDENGJIYISHANG287"), Global.SetLevel(m_CurVO.MinLevel)));
            }
            else
            {
                ModifyInfoData(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(m_CurVO.MinLevel), Global.SetLevel(m_CurVO.MaxLevel)));
            }
        }
        catch
        {
            MUDebug.LogError("BingHuo.xml战力区间配置错了");
        }

        ModifyInfoData(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO.HuoDongTime));
        ModifyInfoData(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), m_CurVO.HuoDongNum));
        // lastTimes is subtracted from the config cap: with ActivityTime 3 and lastTimes 1,
        // curEnterTime is 2, and it is shown with the cap 3.
        curEnterTime = m_CurVO.ActivityTime - lastTimes;
        ModifyInfoData(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), curEnterTime, m_CurVO.ActivityTime));
        maxEnterTime = m_CurVO.ActivityTime;

        SetUIJoinType(signUpState);
    }

    /// <summary>
    /// 根据等级获取XML配置表中的数据
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static ActivityAllVO GetXmlDataByLv(int lv)
    {
        DictionaryView<int, ActivityAllVO>.Enumerator enumerator = ActivityAllVO.GetEnumrator();
        while (enumerator.MoveNext())
        {
            ActivityAllVO vo = enumerator.Current.Value;
            if (vo == null)
                continue;

            if (vo.ActivityTeam != 1007)
                continue;

            int minLv = vo.MinLevel;
            int maxLv = vo.MaxLevel;
            maxLv = (maxLv != -1) ? maxLv : int.MaxValue;

            //大于等于最低等级 小于等于最高等级
            if (lv >= minLv && lv <= maxLv)
            {
                return vo;
            }
        }
        return null;
    }
}
