/*
 * Drives the dragon battle activity window on top of the shared ActivityBingHuoUILogic base. It
 * picks the activity config row for the player's level, builds the open-days text, loads the
 * attempt limit and start times, and starts the countdown. Server data is requested through
 * DragonBattleManager, whose IsSignUp flag also decides the team button's text. The solo and team
 * buttons run guard checks before calling DragonBattleManager.RequestJoin or the team flow for
 * target 23. The team button's current text doubles as the record of whether a team match is in
 * progress.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using Share.Protocol;
using AldaRix;
using AldaRix.GameEngine.Common;
using AldaRix.UIEngine;

public class DragonBattleUILogic : ActivityBingHuoUILogic
{
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DragonBattle;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Hides the DragonBattle activity tip item once the window's components are initialised.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.DragonBattle, false);
    }

    /// <summary>
    /// Without a config row for the player's level, the method stops before info, times, buttons or
    /// the countdown are set up; only PrepareTime has been reset by then.
    /// </summary>
    protected override void InitData()
    {
        PrepareTime = 0;
        m_CurVO = GetXmlDataByLv(Global.Data.roleData.Level);
        if (m_CurVO == null)
        {
            return;
        }
        Dictionary<int, string> infoData = new Dictionary<int, string>();

        string date = m_CurVO.ActivityDate;

        // An empty ActivityDate gives an empty openDate array and leaves openDateStr as it was.
        if (string.IsNullOrEmpty(date))
        {
            openDate = new int[0];
        }
        else
        {
            openDate = ConvertExt.String2IntArray(date, ',');
            // Languages other than "zh" use one set of day keys with "|" between days, while "zh"
            // uses another set with "、". Both end with the STR_KAIQI7 text after the last day.
            if (TMLocalization.CurLanguage != "zh")
            {
                openDateStr = TMLocalization.Get("STR_MEI50");

                if (openDate != null)
                {
                    // Each value from 1 to 7 appends its day text, and any other value appends
                    // nothing but still gets a separator. For example, "1,3" yields prefix, day 1,
                    // separator, day 3, then STR_KAIQI7.
                    for (int i = 0; i < openDate.Length; i++)
                    {
                        if (openDate[i] == 1)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUYI51");
                        }
                        else if (openDate[i] == 2)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUER52");
                        }
                        else if (openDate[i] == 3)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUSAN53");
                        }
                        else if (openDate[i] == 4)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUSI54");
                        }
                        else if (openDate[i] == 5)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUWU55");
                        }
                        else if (openDate[i] == 6)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOULIU56");
                        }
                        else if (openDate[i] == 7)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOURI57");
                        }
                        if (i == openDate.Length - 1)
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
                    for (int i = 0; i < openDate.Length; i++)
                    {
                        if (openDate[i] == 1)
                        {
                            openDateStr += TMLocalization.Get("STR_YI1988");
                        }
                        else if (openDate[i] == 2)
                        {
                            openDateStr += TMLocalization.Get("STR_ER1989");
                        }
                        else if (openDate[i] == 3)
                        {
                            openDateStr += TMLocalization.Get("STR_SAN1990");
                        }
                        else if (openDate[i] == 4)
                        {
                            openDateStr += TMLocalization.Get("STR_SI1991");
                        }
                        else if (openDate[i] == 5)
                        {
                            openDateStr += TMLocalization.Get("STR_WU1992");
                        }
                        else if (openDate[i] == 6)
                        {
                            openDateStr += TMLocalization.Get("STR_LIU1993");
                        }
                        else if (openDate[i] == 7)
                        {
                            openDateStr += TMLocalization.Get("STR_QI2665");
                        }
                        if (i == openDate.Length - 1)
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

        // infoData is always passed empty here.
        SetInfoData(infoData);

        // The maximum attempt count comes from the IronBloodTimes system parameter.
        mMaxTimes = Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("IronBloodTimes", true));

        ConfigMisc.LoadActivityTipCfg();

        // The row's OpenTime is parsed into beginTimeList before the countdown starts at the end
        // of this method.
        beginTimeList = UIHelper.ParserTimeListString(m_CurVO.OpenTime);

        m_ZuDuiEnter.gameObject.SetActive(true);

        m_BtnEnter.Text = TMLocalization.Get("STR_DANRENPIPEI366");

        // Runs after the team button is shown, so its text matches the current sign-up state.
        RefreshMatchState();

        SetBaseInfo(m_CurVO, true);

        StartCount(true);
    }

    /// <summary>
    /// Only sends the query; DragonBattleManager.RespondServerInfo is what pushes reply values into
    /// this window through SetUIInfo while it is open.
    /// </summary>
    public override void RequestData()
    {
        DragonBattleManager.RequestServerInfo();
    }

    /// <summary>
    /// IsOnClose is set before the window is closed through DalbeNo.UI.
    /// </summary>
    protected override void OnBtnCloseClick(GameObject go)
    {
        IsOnClose = true;
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DragonBattle, false, false);
    }

    /// <summary>
    /// The checks run in order: function 303 blocked, cross-server map, a non-zero scene class
    /// unless normalmapteamlimit is 1, attempt limit, and solo matching active (cancel button
    /// visible). After that, the button's text decides between cancelling and entering.
    /// </summary>
    protected override void OnBtnZuDuiClick(GameObject obj)
    {
        if (Global.IsForbidFun(303))
        {
            return;
        }
        if (Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        if (Global.GetMapSceneUIClass(-1) != 0 && ConfigSystemParam.GetSystemParamIntByName("normalmapteamlimit") != 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_FEIYEWAIDITUBU280"));
            return;
        }
        if (curEnterTime >= maxEnterTime)
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODONGCISHUDADAO5057"));
            return;
        }
        if (m_BtnCancel != null && m_BtnCancel.gameObject.activeInHierarchy)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGCHUYUDANRENPI5058"));
            return;
        }
        // Cancelling stops auto-match for the current target and sends a leave request with
        // checkInTeam false, which skips the in-team checks in JoinHandle that would otherwise
        // refuse it.
        if (m_ZuDuiEnter != null && m_ZuDuiEnter.Text == TMLocalization.Get("STR_QUXIAOPIPEI1006"))
        {
            TeamUIManager.RequestAutoMatchRole(TeamUIManager.CurTeamTarget, TeamUIManager.NewTeamAutoMatchState.NotMatch);
            JoinHandle(false, false);
        }
        else
        {
            TeamUIManager.TeamEnterHandler(23);
        }
    }

    /// <summary>
    /// The cancel text appears only when the team target is 23 and DragonBattleManager reports a
    /// sign-up; in all other cases the team-match text is shown. OnBtnZuDuiClick and JoinHandle
    /// compare against this text, so it must stay in sync.
    /// </summary>
    public override void RefreshMatchState()
    {
        if (TeamUIManager.CurTeamTarget == 23)
        {
            if (DragonBattleManager.IsSignUp)
            {
                m_ZuDuiEnter.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
            }
            else
            {
                m_ZuDuiEnter.Text = TMLocalization.Get("STR_ZUDUIPIPEI29");
            }
        }
        else
        {
            m_ZuDuiEnter.Text = TMLocalization.Get("STR_ZUDUIPIPEI29");
        }
    }

    /// <summary>
    /// Calls DragonBattleManager.RequestJoin only if the game is playing, function 303 is allowed
    /// and attempts remain. With checkInTeam true, it also refuses while the team button shows the
    /// cancel text or while the role is in a team.
    /// </summary>
    protected override void JoinHandle(bool isJoin, bool checkInTeam = true)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        if (Global.IsForbidFun(303))
        {
            return;
        }
        if (checkInTeam && m_ZuDuiEnter != null && m_ZuDuiEnter.Text == TMLocalization.Get("STR_QUXIAOPIPEI1006"))
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAIZUDUIPIPEI5059"));
            return;
        }
        if (curEnterTime >= maxEnterTime)
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODONGCISHUDADAO5057"));
            return;
        }
        if (checkInTeam && TeamManager.IsInTeam(Global.Data.roleData.RoleID))
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAIZUDUIZHONGWU5060"));
            return;
        }
        DragonBattleManager.RequestJoin(isJoin);
    }

    /// <summary>
    /// Opens the store, closes this window, selects store 800 if the store is open, and registers a
    /// close callback that reopens this window.
    /// </summary>
    public override void OnBtnStoreClick(GameObject obj)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_BaseStore, true, true);
        Close();
        GameStoreBaseUILogic storeUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
        if (storeUI != null && storeUI.isOpen())
        {
            storeUI.SetStore(800, -1);
        }
        DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindow_BaseStore, () =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DragonBattle, true, true);
        });
    }

    /// <summary>
    /// Scans activity rows with ActivityTeam 6002 and returns the first whose inclusive MinLevel to
    /// MaxLevel range holds lv. A MaxLevel of -1 means no cap, so a row of 50 and -1 matches level
    /// 120. Returns null when no row fits.
    /// </summary>
    public static ActivityAllVO GetXmlDataByLv(int lv)
    {
        DictionaryView<int, ActivityAllVO>.Enumerator enumerator = ActivityAllVO.GetEnumrator();
        while (enumerator.MoveNext())
        {
            ActivityAllVO vo = enumerator.Current.Value;
            if (vo == null) { continue; }
            if (vo.ActivityTeam != 6002) { continue; }
            int minLevel = vo.MinLevel;
            int maxLevel = vo.MaxLevel;
            maxLevel = maxLevel == -1 ? int.MaxValue : maxLevel;
            if (lv >= minLevel && lv <= maxLevel)
            {
                return vo;
            }
        }
        return null;
    }
}
