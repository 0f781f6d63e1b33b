/*
 * Runs the window for one team activity. When its UI finishes loading, it takes the first
 * ActivityAllVO of the ZhanMengKaoHuo team and fills the base panel and three info rows. It also
 * parses that activity's open-time string into beginTimeList. StartCount then arms a countdown
 * that Update drives by adding up frame deltas, rewriting the left-time label from beginTimeList
 * about once per second. The enter button is refused while Global.isKuaFuMap() is true and
 * otherwise sends a request. InitializeComponent_Local only repositions and resizes inherited
 * widgets.
 */
using AldaRix.Common;
using System.Collections.Generic;
using System;
using UnityEngine;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
/// <summary>
/// 战盟烤火
/// </summary>
public class ActivityFightTeamFireUILogic : ActivityShowUIBaseLogic
{
    /// <summary>
    /// Name of the child label that InitializeComponent looks up under m_ActivityPanel.
    /// </summary>
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";

    protected UILabel m_ActivityLeftTimeLb;

    /// <summary>
    /// Activity rows for this team, of which only index 0 is read. Null before the UI load and
    /// again after Close.
    /// </summary>
    private ListView<ActivityAllVO> m_VoDatas;

    /// <summary>
    /// Seconds gathered since the last label refresh. StartCount resets it to zero.
    /// </summary>
    protected float m_TimeDelta = 0f;
    /// <summary>
    /// Gates the countdown in Update. It is only set true here, by StartCount.
    /// </summary>
    protected bool m_CountTime = false;

    /// <summary>
    /// Starts empty and is replaced by RefreshUI, so the label only shows real times once RefreshUI
    /// has run with data.
    /// </summary>
    private List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();
    /// <summary>
    /// Filled through out parameters on each countdown tick.
    /// </summary>
    protected bool isTimeToBegin = false;
    private bool crossDay = false;

    public ActivityFightTeamFireUILogic()
    {

    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ActivityFire;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        base.Open();
    }

    public override void Close()
    {

        // Clearing the data makes any later RefreshUI return early until the UI loads again.
        m_VoDatas = null;
        base.Close();
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_FIGHTTEAMFIRE_PATH;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.BangHuiKaoHuo, false);

        m_ActivityLeftTimeLb           = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
    }
    protected override void InitializeComponent_Local()
    {
        // Fixed layout overrides applied to widgets inherited from the base window, relative to
        // their parents.
        m_BtnEnter.transform.localPosition = new Vector3(270, -270, -300);
        m_BtnEnter.pixelSnap = false;
        m_BtnEnter.target.width = 250;

        m_InfoGrid.transform.localPosition = new Vector3(-430 , 4, 0);
        m_BtnHint.transform.localPosition = new Vector3(0, 187, -300);
        m_HelpPanel.transform.Find("bg").GetComponent<UISprite>().height = 500;
        m_HelpPanel.transform.Find("bg").transform.localPosition = new Vector3(0, -57, 0);
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().width = 500;
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().border = new Vector4(100, 100, 0, 0);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // Only the first row of the team's data drives this window; a null or empty list leaves
        // the base info unset.
        m_VoDatas = GetVoData(ActivityTeamType.ZhanMengKaoHuo);
        SetDescWidth(600);
        ActivityAllVO activityAllVO = null;
        if (m_VoDatas != null && m_VoDatas.Count > 0)
        {
            activityAllVO = m_VoDatas[0];
        }
        if (activityAllVO != null)
        {
            SetBaseInfo(activityAllVO, true);
        }
        // RefreshUI must run before StartCount so the immediate first tick already sees the parsed
        // beginTimeList.
        RefreshUI();

        StartCount();
    }

    protected override void OnBtnEnterClick(GameObject go)
    {
        if (Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods,-1,-1);
            return;
        }
        FightTeamFireAndAnswer.RequestToKaoHuo();
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ActivityFire, false, false, true, true, null);
    }

    protected void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0;
        if (updateImmediately)
        {
            UpdateOneSec();
        }
    }

    private void UpdateOneSec()
    {
        // Unity's object-to-bool conversion is false when the label was never found or has been
        // destroyed.
        if (m_ActivityLeftTimeLb)
        {
            m_ActivityLeftTimeLb.text = ActivityTipManager.GetActivityTimeStr(beginTimeList, 0, out isTimeToBegin, out crossDay);
        }

    }

    /// <summary>
    /// 定时刷新UI时间
    /// </summary>
    /// <param name="deltaTime"></param>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {

            m_TimeDelta = m_TimeDelta + deltaTime;
            // The leftover fraction is kept rather than reset, so ticks do not drift: deltas of
            // 0.6 and 0.6 give 1.2, which refreshes and leaves 0.2.
            if (m_TimeDelta > 1)
            {
                UpdateOneSec();
                m_TimeDelta--;
            }
        }


    }

    public void RefreshUI()
    {
        // With no data nothing changes, including beginTimeList.
        if (m_VoDatas == null || m_VoDatas.Count <= 0) return;
        ActivityAllVO currentAvtiveAllVo = m_VoDatas[0];
        Dictionary<int, string> infoValues = new Dictionary<int, string>();
        // Keys 1 to 3 are the row keys handed to SetInfoData.
        infoValues.Add(1, string.Format(TMLocalization.Get("STR_CANYUDENGJI5226"),TMLocalization.Get("STR_BUXIAN2286")));

        beginTimeList = UIHelper.ParserTimeListString(currentAvtiveAllVo.OpenTime);
        infoValues.Add(2, string.Format(TMLocalization.Get("STR_KAIQISHIJIAN5227"), currentAvtiveAllVo.HuoDongTime));
        // Integer division truncates, so a BattleTime of 150 shows as 2.
        infoValues.Add(3, string.Format(TMLocalization.Get("STR_HUODONGSHICHANGFENZHONG5228"), currentAvtiveAllVo.BattleTime/60));
        SetInfoData(infoValues);

        m_BtnEnter.Text = TMLocalization.Get("STR_CANJIAHUODONG70");
        // The button is enabled regardless of the time window; OnBtnEnterClick does its own map
        // check.
        m_BtnEnter.isEnabled = true;

    }
}
