/*
 * Drives the ZhanMengDaTi activity window. After the UI loads, it takes the first ActivityAllVO
 * row of that type, shows its base info and info-grid text, and starts a countdown label refreshed
 * about once per second. RefreshUI parses the row's OpenTime into beginTimeList, and UpdateOneSec
 * passes that list to GetActivityTimeStr with a zero prepare time. The enter button is refused on
 * a KuaFu map and otherwise calls FightTeamFireAndAnswer.RequestToKaoHuo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
/// <summary>
/// 战盟答题UI
/// </summary>
public class ActivityFightTeamAnswerUILogic : ActivityShowUIBaseLogic
{
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected UILabel m_ActivityLeftTimeLb;

    private ListView<ActivityAllVO> m_VoDatas;

    protected float m_TimeDelta = 0;
    protected bool m_CountTime = false;
    protected bool isTimeToBegin = false;
    private bool crossDay = false;

    /// <summary>
    /// Stays empty until RefreshUI parses it, so the first countdown refresh must come after
    /// RefreshUI, as it does in OnUILoadFinish.
    /// </summary>
    private List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();



    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ActivityAnswer;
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
        m_VoDatas = null;
        base.Close();
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_FIGHTTEAMANSWER_PATH;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.BangHuiDaTi, false);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
    }

    protected override void InitializeComponent_Local()
    {
        m_BtnEnter.transform.localPosition = new Vector3(270, -270, -300);
        // Switches off pixel snapping so the button keeps the width of 250 set on the next line.
        m_BtnEnter.pixelSnap = false;
        m_BtnEnter.target.width = 250;
        m_InfoGrid.transform.localPosition = new Vector3(-430, 48, 0);
        m_BtnHint.transform.localPosition = new Vector3(45, 187, -300);
        m_HelpPanel.transform.Find("bg").GetComponent<UISprite>().width = 600;
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().width = 500;
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().border = new Vector4(100, 100, 0, 0);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // Only the first configured row is used. With no rows, SetBaseInfo is skipped, RefreshUI
        // logs an error and returns, and the countdown runs with an empty time list.
        m_VoDatas = GetVoData(ActivityTeamType.ZhanMengDaTi);
        SetDescWidth(600);
        ActivityAllVO vo = null;
        if(m_VoDatas != null && m_VoDatas.Count > 0)
        {
            vo = m_VoDatas[0];
        }
        if (vo != null)
        {
            SetBaseInfo(vo, true);
        }
        // RefreshUI must run before StartCount, because the immediate refresh reads beginTimeList.
        RefreshUI();
        StartCount();
    }

    protected override void OnBtnEnterClick(GameObject go)
    {
        if (Global.isKuaFuMap(-1, true))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        FightTeamFireAndAnswer.RequestToKaoHuo();
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ActivityAnswer, false, false, true, true, null);
    }

    /// <summary>
    /// 开始计时
    /// </summary>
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
        if (m_ActivityLeftTimeLb)
        {
            // Passes 0 as the prepare time, unlike the EMoGuangChang window, which passes the
            // row's ReadyTime.
            m_ActivityLeftTimeLb.text = ActivityTipManager.GetActivityTimeStr(beginTimeList, 0, out isTimeToBegin, out crossDay);
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            // Fires at most once per frame; any time beyond one second carries over to the next
            // tick.
            if (m_TimeDelta > 1)
            {
                UpdateOneSec();
                m_TimeDelta -= 1;
            }
        }
    }

    public void RefreshUI()
    {
        if (m_VoDatas == null || m_VoDatas.Count <= 0)
        {
            Debug.LogError("ActivityAllVO中不存在战盟答题活动的配置");
            return;
        }

        ActivityAllVO vo = m_VoDatas[0];


            Dictionary<int, string> infoData = new Dictionary<int, string>();
            // Slot 1 formats STR_CANYUDENGJI5226 with the STR_BUXIAN2286 text rather than with a
            // level range from the row; slot 0 is not filled.
            infoData.Add(1, string.Format(TMLocalization.Get("STR_CANYUDENGJI5226"), TMLocalization.Get("STR_BUXIAN2286")));
            beginTimeList = UIHelper.ParserTimeListString(vo.OpenTime);

            infoData.Add(2, string.Format(TMLocalization.Get("STR_KAIQISHIJIAN5227"), vo.HuoDongTime));
            // Shows BattleTime divided by 60; for example, 1800 gives 30.
            infoData.Add(3, string.Format(TMLocalization.Get("STR_HUODONGSHICHANGFENZHONG5228"), vo.BattleTime / 60));
            SetInfoData(infoData);
            // The enter button is relabelled and enabled on every refresh, whatever the open time
            // is.
            m_BtnEnter.Text = TMLocalization.Get("STR_CANJIAHUODONG70");
            m_BtnEnter.isEnabled = true;
      
    }
}
