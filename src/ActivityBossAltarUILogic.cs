/*
 * Drives the boss-altar activity window. On load it picks the activity config row, taking the ID
 * from the VIP activity window when that window is open. It then collects the day's boss spawn
 * times from map monster XML, fills the info and cost labels, asks the server for the live boss
 * count and starts a once-per-second countdown to the next spawn. InitData must run before
 * RequesServerInfo and StartCount, since both read m_CurVO or mOpenTimePointSec. The server's
 * count arrives through SetBossNum and decides which confirm dialog the main enter button shows.
 * Both dialog paths end in the same cost check and map-entry script.
 */
using UnityEngine;
using Client;
using AldaRix.GameEngine;
using AldaRix.Common;
using AldaRix.GameFramework;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Mellalia.Xml;
using Server.Tools;
using System;
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;

public class ActivityBossAltarUILogic : ActivityShowUIBaseLogic
{
    #region PreDeclare
    protected const string n_EnterBtn = "EnterBtn";
    protected const string n_EnterBtn1 = "EnterBtn1";
    protected const string n_QuitBtn1 = "QuitBtn1";
    protected const string n_EnterBtn2 = "EnterBtn2";
    protected const string n_QuitBtn2 = "QuitBtn2";

    protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";//下次刷新
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected const string n_ResourceCountLb = "ResourceCountLb";

    protected const string n_ZuanShiCountLb1 = "ZuanShiCountLb1";
    protected const string n_ZuanShiCountLb2 = "ZuanShiCountLb2";
    protected const string n_Tips2 = "Tips2";
    protected const string n_Tips1 = "Tips1";

    protected TMButton m_EnterBtn;
    protected TMButton m_EnterBtn1;
    protected TMButton m_QuitBtn1;
    protected TMButton m_EnterBtn2;
    protected TMButton m_QuitBtn2;

    protected UISprite m_ActivityLeftTimeSp;
    protected UILabel m_ActivityLeftTimeLb;
    protected UILabel m_ResourceCountLb;

    protected UILabel m_ZuanShiCountLb1;
    protected UILabel m_ZuanShiCountLb2;
    protected GameObject m_Tips2;
    protected GameObject m_Tips1;

    /// <summary>
    /// Seconds accumulated since the last countdown refresh; Update subtracts one per refresh so
    /// the fractional part carries over to the next second.
    /// </summary>
    private float m_TimeDelta = 0f;
    /// <summary>
    /// Gates the countdown in Update; StartCount sets it and Close clears it.
    /// </summary>
    private bool m_CountTime = false;
    #endregion

    /// <summary>
    /// Spawn times as seconds since midnight, filled by InitData and sorted ascending. A midnight
    /// entry is stored as 86400 so it ranks after every other time of day.
    /// </summary>
    private List<int> mOpenTimePointSec = new List<int>();
    protected ActivityAllVO m_CurVO = null;

    protected ListView<ActivityAllVO> m_VODatas;
    #region 私有变量
    /// <summary>
    /// Live boss count stored by SetBossNum; it stays 0 until a reply for this activity's map
    /// arrives, and while it is 0 OnEnterBtnClick shows the second dialog.
    /// </summary>
    private int mHasBossNum = 0;
    /// <summary>
    /// Minimum VIP level copied from m_CurVO.NeedVip; it is -1 before InitData, so the VIP check in
    /// OnEnterBtnClick cannot fail until the config is loaded.
    /// </summary>
    private int mVipLimit = -1;

    /// <summary>
    /// Config key for m_CurVO. OnUILoadFinish overwrites it only when the VIP activity window
    /// exists and is open; otherwise it keeps its previous value, 0 by default.
    /// </summary>
    private int currentID;
    public int CurrentID
    {
        get { return currentID; }
        set { currentID = value; }
    }
    #endregion //私有变量

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BossJiTan;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    #region InitializeComponent
    /// <summary>
    /// Binds child widgets under m_ActivityPanel by name and wires each button's left-click release
    /// to its handler. The confirm dialogs in OnEnterBtnClick call OnEnterBtn1Click and
    /// OnEnterBtn2Click directly, not through these buttons.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_EnterBtn = GetTMButton(n_EnterBtn, m_ActivityPanel);
        m_EnterBtn1 = GetTMButton(n_EnterBtn1, m_ActivityPanel);
        m_QuitBtn1 = GetTMButton(n_QuitBtn1, m_ActivityPanel);
        m_EnterBtn2 = GetTMButton(n_EnterBtn2, m_ActivityPanel);
        m_QuitBtn2 = GetTMButton(n_QuitBtn2, m_ActivityPanel);

        m_ActivityLeftTimeSp = GetSprite(n_ActivityLeftTimeSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_ResourceCountLb = GetLabel(n_ResourceCountLb, m_ActivityPanel);

        m_ZuanShiCountLb1 = GetLabel(n_ZuanShiCountLb1, m_ActivityPanel);
        m_ZuanShiCountLb2 = GetLabel(n_ZuanShiCountLb2, m_ActivityPanel);
        m_Tips2 = GetGameObject(n_Tips2, m_ActivityPanel);
        m_Tips1 = GetGameObject(n_Tips1, m_ActivityPanel);

        m_EnterBtn.MouseLeftButtonUp = OnEnterBtnClick;
        m_EnterBtn1.MouseLeftButtonUp = OnEnterBtn1Click;
        m_QuitBtn1.MouseLeftButtonUp = OnQuitBtn1Click;
        m_EnterBtn2.MouseLeftButtonUp = OnEnterBtn2Click;
        m_QuitBtn2.MouseLeftButtonUp = OnQuitBtn2Click;
    }
    /// <summary>
    /// Fixed local offsets for this window's layout. RewardTitleObj is looked up under the reward
    /// grid's parent, and Transform.Find returns null when no such child exists, so the prefab must
    /// contain it.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_EnterBtn.transform.localPosition = new Vector3(270f, -270, 0f);
        m_InfoGrid.transform.localPosition = new Vector3(-430f, 10f, 0f);
        m_RewardGrid.transform.localPosition = new Vector3(-390f, -170f, 0f);
        m_RewardGrid.transform.parent.Find("RewardTitleObj").localPosition = new Vector3(-430f, -100f, 0f);
    }
    /// <summary>
    /// Refuses with a hint while Global.isKuaFuMap() is true or the player's VIP level is below
    /// mVipLimit. Otherwise it opens a confirm box whose text and accept handler depend on
    /// mHasBossNum. The amount passed to the box is parsed from m_ResourceCountLb, so that label
    /// must hold integer text; InitData sets it from NeedGoods.
    /// </summary>
    void OnEnterBtnClick(GameObject go)
    {
        if (Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        if (Global.Data.roleData.VIPLevel < mVipLimit)
        {
            Super.HintMainText(TMLocalization.Get("STR_GUIZUDENGJIBUGOU5008"));
            return;
        }

        if (mHasBossNum > 0)
        {
            DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_NINQUEDINGYAOJINRU2379")
            , delegate(GameObject g) { this.OnEnterBtn1Click(g); }, null
            , MsgBoxUILogic.MsgBoxBtnType.All, 40, int.Parse(m_ResourceCountLb.text));
        }
        else
        {
            DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_MUQIANSHULIANGWEISHI5214"),
                delegate(GameObject g) { this.OnEnterBtn2Click(g); }, null
             , MsgBoxUILogic.MsgBoxBtnType.All, 40, int.Parse(m_ResourceCountLb.text));
        }
    }
    void OnEnterBtn1Click(GameObject go)
    {
        // The cost is read back from the label InitData filled. If UserMoney is below it, the
        // guide window opens and nothing else happens; for example, label "50" with UserMoney 30
        // opens the guide and does not enter.
        if (Global.Data.roleData.UserMoney < Convert.ToInt32(m_ResourceCountLb.text))
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            return;
        }
        Global.destination = new AldaRix.Drawing.Point(-1, -1);
        Global.destinationMapCode = -1;
        // The entry script is handed to LeaveTeamEnter as a callback. When LeaveTeamEnter returns
        // false, the script is run here directly instead, so in that case entry does not depend on
        // the callback.
        bool bval = Global.LeaveTeamEnter(-1, delegate()
        {
            GameInstance.Game.SpriteRunNPCScript(m_CurVO.HuoDongMap, 600);
        });
        if (!bval)
        {
            GameInstance.Game.SpriteRunNPCScript(m_CurVO.HuoDongMap, 600);
        }
        // Hides the tip tied to the first dialog path. OnEnterBtn2Click follows the same steps but
        // hides m_Tips2 instead.
        m_Tips1.SetActive(false);
    }
    void OnQuitBtn1Click(GameObject go)
    {
        m_Tips1.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same cost check and entry sequence as OnEnterBtn1Click; it is reached from the dialog shown
    /// when no boss is reported.
    /// </summary>
    void OnEnterBtn2Click(GameObject go)
    {
        if (Global.Data.roleData.UserMoney < Convert.ToInt32(m_ResourceCountLb.text))
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            return;
        }
        Global.destination = new AldaRix.Drawing.Point(-1, -1);
        Global.destinationMapCode = -1;
        bool bval = Global.LeaveTeamEnter(-1, delegate()
        {
            GameInstance.Game.SpriteRunNPCScript(m_CurVO.HuoDongMap, 600);
        });
        if (!bval)
        {
            GameInstance.Game.SpriteRunNPCScript(m_CurVO.HuoDongMap, 600);
        }
        m_Tips2.SetActive(false);
    }
    void OnQuitBtn2Click(GameObject go)
    {
        m_Tips2.gameObject.SetActive(false);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // Hides the base class's enter button, since this window uses its own m_EnterBtn bound in
        // InitializeComponent.
        m_BtnEnter.gameObject.SetActive(false);
        // CurrentID must be settled before InitData, which reads the config row for it.
        ActivityVipUILogic activity = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_VipActivityUIlogic) as ActivityVipUILogic;
        if (activity != null)
        {
            if (activity.isOpen())
            {
                CurrentID = activity.CurrentID;
            }
        }
        InitData();
        RequesServerInfo();
        StartCount();
    }
    #endregion //InitializeComponent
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
    /// Accumulates frame time and calls UpdateOneSec once more than a second has built up.
    /// Subtracting one keeps the remainder, so 1.03 s leaves 0.03 s, and at most one refresh
    /// happens per frame.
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
    /// Stops the countdown and resets its accumulator before the base close runs.
    /// </summary>
    public override void Close()
    {
        m_CountTime = false;
        m_TimeDelta = 0f;
        base.Close();
    }
    /// <summary>
    /// Scans the sorted list for the first spawn time strictly after now and shows the gap.
    /// Example: with points 43200 and 86400 and now at 50000, the gap is 86400 − 50000 = 36400
    /// seconds. When no later point exists, tempNow stays 0 and a non-positive value goes to
    /// UIHelper.FormatSecs2.
    /// </summary>
    private void UpdateOneSec()
    {
        int tempNow = 0;
        DateTime Now = Global.GetCorrectDateTime();
        int secNow = (int)Now.TimeOfDay.TotalSeconds;

        int i = 0;
        for (; i < mOpenTimePointSec.Count; i++)
        {
            if (mOpenTimePointSec[i] > secNow)
            {
                tempNow = mOpenTimePointSec[i];
                break;
            }
        }

        m_ActivityLeftTimeLb.text = string.Format(TMLocalization.Get("STR_JUXIAGESHUAXIN286"), UIHelper.FormatSecs2(tempNow - secNow, "00:00:00"));
    }
    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        Close();
    }
    #endregion //Open & Close
    public override string GetPrefabPath()
    {
        return UIConst.UI_BOSSJITANUI_PATH;
    }
    /// <summary>
    /// Loads m_CurVO for CurrentID and builds the spawn-time list. It then fills the cost labels,
    /// base info, VIP limit, enter-button caption and info rows 0–2, and RefreshHasBoss writes row
    /// 3 last.
    /// </summary>
    private void InitData()
    {
        m_CurVO = ConfigVO<ActivityAllVO>.Instance.GetData(CurrentID);

        ActivityTeamType at = (ActivityTeamType)(m_CurVO.ActivityTeam);
        // For the BossJiTan2 team type, times come from every Monster element in the activity
        // map's own Monsters.Xml. Entries are '|'-separated, and any entry DateTime.TryParse
        // rejects is skipped.
        if (at == ActivityTeamType.BossJiTan2)
        {
            XElement gameMapSettingXml = ConfigMap.GetGameMapSettingsXml(m_CurVO.HuoDongMap, "Monsters.Xml");
            List<XElement> eList = XmlManager.GetXElementList(gameMapSettingXml, "Monster");
            if (eList != null && eList.Count > 0)
            {
                for (int i = 0; i < eList.Count; i++)
                {
                    if (eList[i] == null)
                        continue;
                    string[] arrayTimePoint = XmlManager.GetXElementAttributeStr(eList[i], "TimePoints").Split('|');
                    for (int j = 0; j < arrayTimePoint.Length; j++)
                    {
                        DateTime time;
                        if (DateTime.TryParse(arrayTimePoint[j], out time))
                        {
                            // A time of exactly midnight becomes 86400 (one day), so it counts as
                            // the end of today rather than the start.
                            if (time.TimeOfDay.TotalSeconds == 0)
                            {
                                mOpenTimePointSec.Add((int)TimeSpan.FromDays(1).TotalSeconds);
                            }
                            else
                            {
                                mOpenTimePointSec.Add((int)time.TimeOfDay.TotalSeconds);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // For every other team type, each configured boss is resolved to its monster config
            // and its map code is derived through Global.GetNPCOrMonsterMapCodeByID. The Monster
            // element on that map whose Code equals the boss ID supplies the TimePoints.
            DictionaryView<int, BossInfoVO>.Enumerator enumerator = ConfigVO<BossInfoVO>.Instance.GetData().GetEnumerator();
            while (enumerator.MoveNext())
            {
                BossInfoVO info = enumerator.Current.Value;
                if (info == null)
                    continue;
                MonsterVO controllerSetting = ConfigVO<MonsterVO>.Instance.GetData(info.ID);
                int npcMapCode = Global.GetNPCOrMonsterMapCodeByID(controllerSetting.MapCode);
                XElement gameMapSettingXml = ConfigMap.GetGameMapSettingsXml(npcMapCode, "Monsters.Xml");
                XElement e = XmlManager.GetXElement(gameMapSettingXml, "Monster", "Code", info.ID.ToString());
                string[] arrayTimePoint = XmlManager.GetXElementAttributeStr(e, "TimePoints").Split('|');
                for (int i = 0; i < arrayTimePoint.Length; i++)
                {
                    DateTime time;
                    if (DateTime.TryParse(arrayTimePoint[i], out time))
                    {
                        if (time.TimeOfDay.TotalSeconds == 0)
                        {
                            mOpenTimePointSec.Add((int)TimeSpan.FromDays(1).TotalSeconds);
                        }
                        else
                        {
                            mOpenTimePointSec.Add((int)time.TimeOfDay.TotalSeconds);
                        }
                    }
                }
            }
        }
        // UpdateOneSec's first-later search depends on this ascending order. The comparison a - b
        // cannot overflow because the values lie in 0..86400, and duplicate times are kept.
        mOpenTimePointSec.Sort((a, b) => { return a - b; });


        // The cost text is mirrored into both tip labels and is later parsed as an integer by the
        // click handlers.
        m_ResourceCountLb.text = m_CurVO.NeedGoods;
        m_ZuanShiCountLb1.text = m_ResourceCountLb.text;
        m_ZuanShiCountLb2.text = m_ResourceCountLb.text;
        SetBaseInfo(m_CurVO);

        mVipLimit = m_CurVO.NeedVip;

        SetDescWidth(600);
        m_EnterBtn.Label.text = string.Format(TMLocalization.Get("STR_KEJINRU5216"), mVipLimit);


        Dictionary<int, string> infoDataDic = new Dictionary<int, string>();
        try
        {
            // MaxLevel -1 marks an open-ended range and selects the text with only a lower level.
            // If formatting throws, the error is logged and row 0 is left out, while rows 1 and 2
            // are still added.
            if (m_CurVO.MaxLevel == -1)
            {
                infoDataDic.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJIYISHANG287"), Global.SetLevel(m_CurVO.MinLevel, true)));
            }
            else
            {
                infoDataDic.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(m_CurVO.MinLevel, true), Global.SetLevel(m_CurVO.MaxLevel, true)));
            }
        }
        catch
        {
            MUDebug.LogError("BingHuo.xml战力区间配置错了");
        }
        infoDataDic.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO.HuoDongTime));
        infoDataDic.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), m_CurVO.HuoDongNum));

        SetInfoData(infoDataDic);
        RefreshHasBoss();
    }
    private void RefreshHasBoss()
    {
        ModifyInfoData(3, string.Format(TMLocalization.Get("STR_SHOULINGSHULIANG5217"), mHasBossNum));
    }
    /// <summary>
    /// Asks about bosses on the activity map, and the count is expected back through SetBossNum. It
    /// reads m_CurVO, so it must run after InitData.
    /// </summary>
    private void RequesServerInfo()
    {
        GameInstance.Game.SpriteCheckBoss(m_CurVO.HuoDongMap);
    }
    /// <summary>
    /// Accepts the count only when mapCode matches this activity's map, then rewrites info row 3;
    /// replies for other maps are ignored.
    /// </summary>
    public void SetBossNum(int bossNum, int mapCode)
    {
        if (m_CurVO.HuoDongMap != mapCode)
        {
            return;
        }
        mHasBossNum = bossNum;
        RefreshHasBoss();
    }
}
