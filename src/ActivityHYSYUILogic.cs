/*
 * Drives the window for one cross-server match activity, plus its separate help window. It extends
 * ActivityBingHuoUILogic: InitializeComponent binds extra controls after the base ones exist,
 * InitializeComponent_Local shifts the layout, and InitData picks the config row for the player's
 * level to build the info rows, open-day text and timers. The solo and team buttons both end in
 * JoinHandle or team matching. The team button's label text doubles as the record of whether team
 * matching is running. The rank panel is filled on demand: the store button shows it, requests
 * rank data, and SetRankInfo later fills a grid by reusing or cloning row objects.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 活动－幻影寺院 Logic
/// </summary>
public class ActivityHYSYUILogic : ActivityBingHuoUILogic
{
    #region 界面元素

    /// <summary>
    /// Each n_ constant is a child object name searched for under the window or the rank panel, and
    /// the m_ field below with the matching name caches the component found.
    /// </summary>
    protected const string n_BtnCloseHelp = "BtnCloseHelp";
    protected const string n_SignUpLabel = "SignUpLabel";
    protected const string n_HuanYingSiYuanRankUI = "HuanYingSiYuanRankUI";
    protected const string n_btnClose = "btnClose";
    protected const string n_QJBG = "QJBG";
    protected const string n_MiaoShu = "MiaoShu";
    protected const string n_MyRankLb = "MyRankLb";
    protected const string n_MyMultiKillLb = "MyMultiKillLb";
    protected const string n_RewardLb = "RewardLb";
    protected const string n_Mask = "Mask";
    protected const string n_NoRank = "NoRank";
    protected const string n_NotInRank = "NotInRank";
    protected const string n_HaveRank = "HaveRank";
    protected const string n_RankItem = "RankItem";
    protected const string n_listBox = "listBox";
    protected const string n_RewardNetImg = "RewardNetImg";

    protected TMButton m_BtnCloseHelp;
    protected UILabel m_SignUpLabel;
    protected GameObject m_HuanYingSiYuanRankUI;

    protected TMButton m_btnClose;
    protected UISprite m_QJBG;
    protected UILabel m_MiaoShu;
    protected UILabel m_MyRankLb;
    protected UILabel m_MyMultiKillLb;
    protected UILabel m_RewardLb;
    protected UITexture m_Mask;
    protected GameObject m_NotInRank;
    protected GameObject m_NoRank;
    protected GameObject m_HaveRank;
    protected GameObject m_RankItem;
    protected UIGrid m_listBox;
    protected ShowNetImage m_RewardNetImg;

    #endregion

    #region 私有字段

    //const
    private const int REWARD_TITLE_ID = 2004003;

    // data
    protected int todayWinTimes = 0;    // 奖励的次数

    /// <summary>
    /// SetRankUIVisible checks this flag to decide whether InitRankUI runs before the rank panel is
    /// shown.
    /// </summary>
    private bool initDone;

    #endregion

    // Method
    #region UI

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_ActivityHYSY;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_HUANYINGSIYUAN_PATH;
    }

    /// <summary>
    /// The base call comes first because the inherited controls (m_ZuDuiEnter, m_BtnEnter,
    /// m_ActivityPanel, m_HelpPanel, m_BtnHint) are used right after it. The sign-up label and rank
    /// panel are searched under m_ActivityPanel, not the window root.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_ZuDuiEnter.gameObject.SetActive(true);
        m_BtnEnter.Text = TMLocalization.Get("STR_DANRENPIPEI366");
        m_BtnStore.gameObject.SetActive(true);

        m_BtnCloseHelp = this.GetTMButton(n_BtnCloseHelp);
        m_SignUpLabel = this.GetLabel(n_SignUpLabel, m_ActivityPanel);
        m_HuanYingSiYuanRankUI = GetGameObject(n_HuanYingSiYuanRankUI, m_ActivityPanel);
        
        m_BtnCloseHelp.MouseLeftButtonUp = delegate(GameObject e)
        {
            m_HelpPanel.gameObject.SetActive(false);
        };

        m_BtnHint.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fixed layout offsets: both entry buttons become 210 wide on the same row (y = -268), the
    /// solo button at x = 130 and the team button at x = 360, and the team button's "Background
    /// (1)" child is moved 70 units left.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_InfoGrid.transform.localPosition = new Vector3(-430f, 30f, 0f);
        m_BtnEnter.pixelSnap = false;
        m_BtnEnter.target.width = 210;
        m_BtnEnter.transform.localPosition = new Vector3(130f, -268f, -300f);
        m_ZuDuiEnter.transform.localPosition = new Vector3(360f, -268f, -300f);
        m_ZuDuiEnter.pixelSnap = false;
        m_ZuDuiEnter.target.width = 210;
        m_ZuDuiEnter.transform.Find("Background (1)").localPosition = new Vector3(-70f, 0f, 0f);
        m_BtnHint.transform.localPosition = new Vector3(-30f, 187f, -300f);
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().width = 500; //boder
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().border = new Vector4(100f, 100f, 0f, 0f);

        #region 排名界面布局调整

        // 调整奖励标题
        GetLabel(n_RewardLb, m_HuanYingSiYuanRankUI).transform.Find("GanTanHao").localPosition = new Vector3(-25f, 0f, 0f);

        // 调整背景图片大小
        m_HuanYingSiYuanRankUI.transform.Find("bg/Sprite").GetComponent<UISprite>().width = 800;
        m_HuanYingSiYuanRankUI.transform.Find("bg/Bak").GetComponent<UITexture>().width = 1100;
        m_HuanYingSiYuanRankUI.transform.Find("MyInfo").transform.localPosition = new Vector3(18f, 165f, 0f);
        m_HuanYingSiYuanRankUI.transform.Find("MyInfo").transform.localPosition = new Vector3(18f, 165f, 0f);
        m_HuanYingSiYuanRankUI.transform.Find("Title/TitleObj/TitleBg").GetComponent<UISprite>().width = 800;

        // 调整关闭按钮位置
        this.GetTMButton(n_btnClose, this.m_HuanYingSiYuanRankUI).transform.localPosition = new Vector3(445f, 202f, 0f);

        // 调整排行榜每列间距
        this.GetGrid(n_listBox, this.m_HuanYingSiYuanRankUI).transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(60f, 7f, 810f, 212f);
        
        // These edits change the RankItem template itself, so every row that SetRankInfo later
        // clones from it gets the same collider size and rank sprite position. They must therefore
        // run before the first clone is made.
        GetGameObject(n_RankItem, m_HuanYingSiYuanRankUI).GetComponent<BoxCollider>().size = new Vector3(800f, 44f, 1f);
        GetGameObject(n_RankItem, m_HuanYingSiYuanRankUI).GetComponent<HuanYingSiYuanRankItem>().RankSp.transform.localPosition = new Vector3(-285f, 0f, 0f);

        #endregion
    }

    /// <summary>
    /// Opens the HuanYingSiYuanHelpUI window defined at the end of this file, whose UIWinowsType
    /// returns this same enum value.
    /// </summary>
    protected override void OnBtnHintClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ActivityHYSYHelpUI, true, false, true, true, null);
    }

    #endregion

    #region IActivityHallLogic

    /// <summary>
    /// The config row is chosen by the current role level. If no row matches, it logs and returns
    /// before any info rows, timers or countdown are set.
    /// </summary>
    protected override void InitData()
    {
        m_CurVO = HuanYingSiYuanManager.GetXmlDataByLv(Global.Data.roleData.Level);

        if(m_CurVO == null)
        {
            MUDebug.LogError("幻影寺院等级区间配置错了");
            return;
        }

        string actiDate = m_CurVO.ActivityDate;

        // With no configured days, openDate is empty and openDateStr is left as it was.
        if (string.IsNullOrEmpty(actiDate))
            openDate = new int[0];
        else
        {
            // Example: "1,3,5" parses to [1,3,5]. In a non-"zh" language that gives STR_MEI50 +
            // Monday + "|" + Wednesday + "|" + Friday + STR_KAIQI7. The "zh" branch builds the
            // same shape with "、" as the separator. A value outside 1..7 adds no day name but
            // still gets a separator.
            openDate = ConvertExt.String2IntArray(actiDate, ',');
            if (TMLocalization.CurLanguage != "zh")
            {
                openDateStr = TMLocalization.Get("STR_MEI50");
                if (openDate != null)
                {
                    for (int i = 0; i < openDate.Length; ++i)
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
                    for (int i = 0; i < openDate.Length; ++i)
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
        // Info rows 0 to 2 are filled here. Row 3 (entry count) is written separately through
        // ModifyInfoData in SetUIDataInfo.
        Dictionary<int, string> info = new Dictionary<int, string>();
        try
        {
            // A MaxLevel of -1 selects the single-level "and above" text; any other value shows a
            // min–max range. A formatting exception is only logged, and row 0 is then missing from
            // the dictionary.
            if (m_CurVO.MaxLevel == -1)
            {
                info.Add(0, string.Format(TMLocalization.Get("STR_PIPEIDENGJIYISHANG293"), Global.SetLevel(m_CurVO.MinLevel, true, true)));
            }
            else
            {
                info.Add(0, string.Format(TMLocalization.Get("STR_PIPEIDENGJI294"), Global.SetLevel(m_CurVO.MinLevel, true, true), Global.SetLevel(m_CurVO.MaxLevel, true, true)));
            }
        }
        catch
        {
            MUDebug.LogError("幻影寺院等级区间配置错了");
        }
        info.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), (m_CurVO.HuoDongTime)));
        info.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), (m_CurVO.HuoDongNum)));

        // Seeds the entry count, win count and sign-up state from the values the manager already
        // holds, before any new server reply arrives.
        SetUIDataInfo(HuanYingSiYuanManager.JoinTime, HuanYingSiYuanManager.WinTimes, HuanYingSiYuanManager.IsSignUp, 0, 0);

        SetInfoData(info);

        // Ready time, entry limit and the opening-time list are all set before StartCount(true)
        // runs at the end, and RefreshMatchState sets the team button label from the current
        // sign-up state.
        PrepareTime = m_CurVO.ReadyTime;
        maxEnterTime = m_CurVO.ActivityTime;
        ConfigMisc.LoadActivityTipCfg();
        beginTimeList = UIHelper.ParserTimeListString(m_CurVO.OpenTime);
        RefreshMatchState();
        SetBaseInfo(m_CurVO, false);
        StartCount(true);
    }

    /// <summary>
    /// Only sends the request. No UI field is changed here.
    /// </summary>
    public override void RequestData()
    {
        HuanYingSiYuanManager.RequestServerInfo();
    }
    #endregion

    #region 事件处理

    /// <summary>
    /// Sets IsOnClose before the close call.
    /// </summary>
    protected override void OnBtnCloseClick(GameObject go)
    {
        IsOnClose = true;
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ActivityHYSY, false, false, true, true, null);
    }

    /// <summary>
    /// Close() runs after JoinHandle even when JoinHandle returns early at one of its own checks.
    /// Only the cross-server map check here keeps the window open.
    /// </summary>
    protected override void OnBtnEnterClick(GameObject go)
    {
        if (!Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGQIANWANGSHENYUANSHI295"), 0);
            return;
        }
        JoinHandle(true);
        Close();
    }

    /// <summary>
    /// The team button works as a toggle judged by its label. If the label is the cancel-match
    /// text, it stops auto-matching and calls JoinHandle(false, false), skipping the in-team
    /// checks, because the player is expected to be in a team here. Otherwise it starts team entry
    /// with target 50, but only when the player has no team target (-1) or is the leader.
    /// </summary>
    protected override void OnBtnZuDuiClick(GameObject obj)
    {
        if (!Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGQIANWANGSHENYUANSHI295"), 0);
            return;
        }

        if (Global.IsForbidFun(57)) { return; }

        // A visible cancel button means solo matching is in progress, so team matching is refused.
        if (m_BtnCancel != null && m_BtnCancel.gameObject.activeInHierarchy)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGCHUYUDANRENPI5058"), 0);
            return;
        }

        if (m_ZuDuiEnter != null && m_ZuDuiEnter.Text == TMLocalization.Get("STR_QUXIAOPIPEI1006"))
        {
            TeamUIManager.RequestAutoMatchRole(TeamUIManager.CurTeamTarget, TeamUIManager.NewTeamAutoMatchState.NotMatch);
            JoinHandle(false, false);
        }
        else
        {
            if (TeamUIManager.CurTeamTarget != -1 && !TeamUIManager.IsMeLeader)
            {
                Super.HintMainText(TMLocalization.Get("STR_NIDANGQIANBUSHIDUI5127"), 0);
            }
            else
            {
                //队伍
                TeamUIManager.TeamEnterHandler(50);
            }
        }
    }

    public override void OnBtnStoreClick(GameObject obj)
    {
        this.SetRankUIVisible(true);
    }

    #endregion

    /// <summary>
    /// The cancel label appears only when the team target is 50 and the manager reports a sign-up.
    /// OnBtnZuDuiClick and JoinHandle compare against this text, so the label must stay in step
    /// with the sign-up state.
    /// </summary>
    public override void RefreshMatchState()
    {
        if (TeamUIManager.CurTeamTarget == 50)
        {
            if (HuanYingSiYuanManager.IsSignUp)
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

    //如果不在队伍中就自己报名
    protected override void JoinHandle(bool isJoin, bool checkInTeam = true)
    {
        // The checks run in a fixed order: game running, function not forbidden, cross-server map,
        // no team matching, not in a team, entry limit. Only when all pass is the join or cancel
        // request sent. Passing checkInTeam = false skips the two team checks.
        if (!Global.Data.PlayGame)
        {
            return;
        }

        if (Global.IsForbidFun(57)) { return; }

        if (!Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGQIANWANGSHENYUANSHI295"), 0);
            return;
        }
        if (checkInTeam && m_ZuDuiEnter != null && m_ZuDuiEnter.Text == TMLocalization.Get("STR_QUXIAOPIPEI1006"))
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAIZUDUIPIPEI5059"), 0);
            return;
        }
        //队伍中
        if (checkInTeam && TeamManager.IsInTeam(Global.Data.roleData.RoleID))
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHENGZAIZUDUIZHONGWU5060"), 0);
            return;
        }

        //活动剩余次数
        if (maxEnterTime > 0 && curEnterTime >= maxEnterTime)
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODONGCISHUDADAO5057"), 0);
            return;
        }
        HuanYingSiYuanManager.RequestJoin(isJoin);
    }

    // UI 显示数据
    public void SetUIDataInfo(int joinTimes, int winTimesToday, bool isSignUp, int curSignUpNum, int maxSignUpNum)
    {
        // 进入战场次数
        this.curEnterTime = joinTimes;

        // 是完成情况(胜利次数 大于0)
        this.todayWinTimes = winTimesToday;

        // This needs m_CurVO to be non-null. InitData returns before calling it when no row
        // matched. A positive ActivityTime shows "used / limit" in row 3; otherwise row 3 shows
        // the "unlimited" text.
        if (m_CurVO.ActivityTime > 0)
        {
            ModifyInfoData(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), this.curEnterTime, m_CurVO.ActivityTime));
        }
        else
        {
            ModifyInfoData(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5212"), TMLocalization.Get("STR_BUXIAN2286")));
        }

        // 是否支持报名战场
        this.SetUIJoinType(isSignUp);

        // 设置奖励物品
        bool isReward = winTimesToday <= 0;
        // The reward flag passed on is true only when there are no wins today (winTimesToday of 0
        // or less).
        this.SetRewardGoods(m_CurVO.AwardGoods, isReward);
    }

    /// <summary>
    /// Wired to the rank panel's close button in InitRankUI. It hides the panel without clearing
    /// its rows.
    /// </summary>
    private void OnbtnCloseClick(GameObject go)
    {
        this.SetRankUIVisible(false);
    }

    /// <summary>
    /// Caches every rank panel control that SetRankInfo uses, so it must run before the first rank
    /// reply is shown. The description shows the text plus the configured minimum kill count, the
    /// reward image is released and reloaded from a configured title id, and the rank label stays
    /// hidden until a rank is known.
    /// </summary>
    private void InitRankUI()
    {
        m_btnClose = this.GetTMButton(n_btnClose, m_HuanYingSiYuanRankUI);
        m_QJBG = GetSprite(n_QJBG, m_HuanYingSiYuanRankUI);
        m_MiaoShu = GetLabel(n_MiaoShu, m_HuanYingSiYuanRankUI);
        m_MyRankLb = GetLabel(n_MyRankLb, m_HuanYingSiYuanRankUI);
        m_MyMultiKillLb = GetLabel(n_MyMultiKillLb, m_HuanYingSiYuanRankUI);
        m_RewardLb = GetLabel(n_RewardLb, m_HuanYingSiYuanRankUI);
        m_Mask = GetUITexture(n_Mask, m_HuanYingSiYuanRankUI);
        m_NotInRank = GetGameObject(n_NotInRank, m_HuanYingSiYuanRankUI);
        m_NoRank = GetGameObject(n_NoRank, m_HuanYingSiYuanRankUI);
        m_HaveRank = GetGameObject(n_HaveRank, m_HuanYingSiYuanRankUI);
        m_RankItem = GetGameObject(n_RankItem, m_HuanYingSiYuanRankUI);
        m_listBox = GetGrid(n_listBox, m_HuanYingSiYuanRankUI);
        m_RewardNetImg = GetNetImage(n_RewardNetImg, m_HuanYingSiYuanRankUI);

        this.m_btnClose.MouseLeftButtonUp = OnbtnCloseClick;
        m_MiaoShu.text = TMLocalization.Get("STR_SHANGBANGZUIDILIANSHA296") + ConfigSystemParam.GetSystemParamIntNumByName("TempleMirageLeastKillNum");
        m_RewardNetImg.ReleaseImage(false);
        m_RewardNetImg.ShowImage(ChengHaoVO.GetChengHaoImgURL(ConfigSystemParam.GetSystemParamIntNumByName("HYSYChengHao")));
        NetAtlasManagerEx.SetAtlasAndSprite(m_NotInRank, "local_Atlas", "WeiShangBang");
        m_MyRankLb.gameObject.SetActive(false);
    }

    #region 排行显示

    /// <summary>
    /// When showing, the rank request goes out before the controls are bound and the panel is
    /// activated. Hiding only deactivates the panel.
    /// </summary>
    public void SetRankUIVisible(bool visible)
    {
        if (visible)
        {
            HuanYingSiYuanManager.RequestRankInfo();
            if (!initDone)
            {
                this.InitRankUI();
            }
        }
        m_HuanYingSiYuanRankUI.SetActive(visible);
    }

    /// <summary>
    /// Replies that arrive while the panel is inactive are dropped. A null rankData, or a rank of 0
    /// or below for this role, shows the not-ranked marker and hides the rank label.
    /// </summary>
    public void SetRankInfo(Server.Data.HYSYRankData rankData)
    {
        if (!m_HuanYingSiYuanRankUI.activeSelf)
        {
            return;
        }

        string rankText = string.Empty;
        int rank = 0;
        if (rankData != null)
        {
            rank = rankData.GetRank(Global.Data.RoleID);
        }

        if (rank > 0)
        {
            rankText = rank.ToString();
            m_NotInRank.SetActive(false);
            m_MyRankLb.gameObject.SetActive(true);
        }
        else
        {
            rankText = string.Empty;
            m_NotInRank.SetActive(true);
            m_MyRankLb.gameObject.SetActive(false);
        }

        m_MyRankLb.text = string.Format(TMLocalization.Get("STR_WODEPAIMING297"), rankText);

        // Shows 0 when there is no data.
        this.m_MyMultiKillLb.text = string.Format("{0}", rankData != null ? rankData.MyMaxMultiKill : 0);

        bool haveData = (rankData != null) && (rankData.RankItems != null) && (rankData.RankItems.Count > 0);
        if (haveData)
        {
            this.m_NoRank.SetActive(false);
            this.m_HaveRank.SetActive(true);

            //data
            List<Transform> childList = this.m_listBox.GetChildList();
            // Rows are pooled. Example: 5 existing rows and 8 entries activate the 5 and clone 3
            // from the template. Example: 8 rows and 5 entries activate the first 5 and deactivate
            // the other 3.
            int count = childList.Count;
            int needAddCount = rankData.RankItems.Count - count;
            for (int j = 0; j < count && j < rankData.RankItems.Count; ++j)
            {
                childList[j].gameObject.SetActive(true);
            }
            if (needAddCount > 0)
                for (int i = 0; i < needAddCount; ++i)
                {
                    NGUITools.AddChild(this.m_listBox.gameObject, m_RankItem);
                }
            else
            {
                for (int j = rankData.RankItems.Count; j < count; ++j)
                {
                    Transform tran = this.m_listBox.GetChild(j);
                    if (tran)
                    {
                        tran.gameObject.SetActive(false);
                    }
                }
            }
            // Repositioning after the activation changes lays out only the rows in use.
            this.m_listBox.Reposition();

            for (int i = 0; i < rankData.RankItems.Count; i++)
            {
                // GetChild(i) is in range because the pooling above made sure the grid has at
                // least as many rows as entries.
                HuanYingSiYuanRankItem item = this.m_listBox.GetChild(i).GetComponent<HuanYingSiYuanRankItem>();
                Server.Data.HYSYRankItemData rankItemData = rankData.RankItems[i];

                int curRank;
                // The displayed rank comes from GetRank for that role, not from the list index i.
                curRank = rankData.GetRank(rankItemData.RoleID);

                // Ranks below 4 use a medal sprite named by the number, for example rank 2 gives
                // "PaiMing_02". Higher ranks show the number as text.
                if (curRank < 4)
                {
                    item.RankNumLb.gameObject.SetActive(false);
                    item.RankSp.gameObject.SetActive(true);
                    item.RankSp.spriteName = "PaiMing_0" + curRank;
                    item.RankSp.MakePixelPerfect();
                }
                else
                {
                    item.RankSp.gameObject.SetActive(false);
                    item.RankNumLb.gameObject.SetActive(true);
                    item.RankNumLb.text = curRank + "";
                }

                // Even ranks show the row background and odd ranks hide it, which gives
                // alternating stripes.
                if (curRank % 2 == 0)
                {
                    item.Bg.SetActive(true);
                }
                else
                {
                    item.Bg.SetActive(false);
                }

                item.RoleNameLb.text = rankItemData.RoleName;

                //zhuanjiao
                item.ZhuanZhiNetImg.ImageDownloaded = (sender) =>
                {
                    UITable uiTable = NGUITools.FindInParents<UITable>(item.ZhuanZhiNetImg.gameObject);
                    if (uiTable)
                    {
                        uiTable.Reposition();
                    }
                };
                item.ZhuanZhiNetImg.ReleaseImage(false);
                item.ZhuanZhiNetImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(rankItemData.Occupation, rankItemData.ZhuanZhiLevel));
                item.MultiKillLb.text = rankItemData.MaxMultiKill + "";
                // The server name is written only when both the server list and an entry for that
                // server id exist.
                if (Global.Data.ServerData != null)
                {
                    Server.Data.BuffServerInfo buffServerInfo = Global.Data.ServerData.GetServerInfo(rankItemData.ServerID);
                    if (buffServerInfo != null)
                    {
                        item.ServerNameLb.text = buffServerInfo.strServerName;
                    }
                }
            }
        }
        else
        {
            m_NoRank.SetActive(true);
            m_HaveRank.SetActive(false);
        }
    }

    #endregion
}

/// <summary>
/// Help window. It loads its own prefab, closes on its button, and puts a blurred background
/// texture behind its content that it releases again on Close.
/// </summary>
public class HuanYingSiYuanHelpUI : TMUIBase
{
    #region 界面元素

    protected const string n_BtnCloseHelp = "BtnCloseHelp";

    protected TMButton m_BtnCloseHelp;
    protected UITexture m_HelpBlurTex;

    #endregion

    #region UI

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_ActivityHYSYHelpUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// An already open instance is closed first, so opening again reloads the prefab and rebuilds
    /// the window.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }

        base.Open();

        LoadUIByPath(UIConst.UI_ACTIVITY_HUANYINGSIYUAN_HELP_PATH);
        OpenForm();
    }

    /// <summary>
    /// Stops the panel's coroutines, hands the blur render texture back to UIManage and clears the
    /// texture reference, all before the base close.
    /// </summary>
    public override void Close()
    {
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }

        if (m_HelpBlurTex)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_HelpBlurTex.mainTexture as RenderTexture, true);
            m_HelpBlurTex.mainTexture = null;
        }

        base.Close();
    }

    /// <summary>
    /// A failed load closes the window at once. On success, a "helpBlur" child with a UITexture is
    /// created under the panel unless one is already cached. It is given the blur texture and sized
    /// to the first UIRoot's manual width and height, and Close later releases that texture.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        m_BtnCloseHelp = this.GetTMButton(n_BtnCloseHelp);
        //界面关闭
        m_BtnCloseHelp.MouseLeftButtonUp = delegate(GameObject e)
        {
            Close();
        };

        //背景
        if (!m_HelpBlurTex)
        {
            GameObject blurObj = new GameObject("helpBlur");
            Transform tran = blurObj.transform;
            tran.SetParent(this.aTmUIPanel.transform);
            tran.localPosition = Vector3.zero;
            tran.localScale = Vector3.one;

            this.m_HelpBlurTex = blurObj.AddComponent<UITexture>();
            NGUITools.AddMissingComponent<TMUIAdaption>(blurObj);
            if (this.m_HelpBlurTex != null && this.m_HelpBlurTex.mainTexture == null)
            {
                m_HelpBlurTex.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
                m_HelpBlurTex.height = UIRoot.list[0].manualHeight;
                m_HelpBlurTex.width = UIRoot.list[0].manualWidth;
            }
        }
    }

    /// <summary>
    /// Does nothing; all setup for this window happens in InitializeComponent.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        
    }

    #endregion
}
