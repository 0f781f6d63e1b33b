/*
 * Drives the blood castle activity window. On load it picks the config entry that matches the
 * player's level, starts a one-second countdown that refreshes the remaining-time label and the
 * open flag, asks the server for the player's progress, and draws the static panel. The server
 * reply comes in through HandleYongZheInfo, which fills the shared YongZheData and rebuilds the
 * info lines and the entry-cost icon. Both enter buttons check CanEnter, which only the countdown
 * writes, and compare the entry count with the maximum before letting the player in.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using System.Collections.Generic;
using UnityEngine;

public class BloodCastleActivityUILogic : ActivityShowUIBaseLogic
{

    protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected UISprite m_ActivityLeftTimeSp;
    protected UILabel m_ActivityLeftTimeLb;

    /// <summary>
    /// Holds the window's state. Fields at -1 have not been filled yet. The config fields come from
    /// LoadStaticInfo and the counts and scores from HandleYongZheInfo.
    /// </summary>
    public class YongZheData
    {
        public ListView<ActivityAllVO> staticDataList;
        public ActivityAllVO CurVOData;
        public string AwardGoodsList = null;
        /// <summary>
        /// Starts as an empty list, so the countdown can format a label even when no config entry
        /// matched the player's level.
        /// </summary>
        public List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();
        public string topRoleName = null;
        public int prepareTime = -1;
        public int minLevel = -1;
        public int maxLevel = -1;
        public int minZhuanSheng = -1;
        public int maxZhuanSheng = -1;
        public int zhanLi = -1;
        /// <summary>
        /// Config entry count plus the VIP bonus. While it or enterCount is still -1, the "entries
        /// used up" checks are skipped.
        /// </summary>
        public int MaxEnterNum = -1;
        public int mapCode = -1;
        public int enterCount = -1;
        public int selfPoint = -1;
        public int topScore = -1;
    }

    private const string TeamEnter = "TeamEnter";
    private const string PipeiEnter = "PipeiEnter";
    TMButton m_TeamEnter;
    TMButton m_PipeiEnter;

    float m_TimeDelta;
    bool m_CountTime;
    YongZheData yongZheData;
    /// <summary>
    /// Written only by UpdateOneSec through an out parameter. It stays false until the first tick,
    /// so the enter buttons refuse entry until the countdown has run once.
    /// </summary>
    private bool CanEnter;
    private bool crossDay;

    public BloodCastleActivityUILogic() { }
    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_YongZheZhiLu;
    }
    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }
    public override void Open()
    {
        base.Open();
    }
    /// <summary>
    /// Binds the buttons. The team button stops on a forbidden-function check or a cross-server
    /// map. With a team, it then refuses entry if the activity is not open or the entries are used
    /// up. Otherwise a leader gets the consume-goods dialog, where actions 1 and 3 enter and close
    /// the window and 2 and 4 do nothing, and a non-leader enters at once. Without a team, a
    /// confirm box comes first and then the same leader split runs, without the open or count
    /// checks. The match button starts auto-matching for this activity.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.XueSeChengBao, false);
        m_ActivityLeftTimeSp = GetSprite(n_ActivityLeftTimeSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_TeamEnter = GetTMButton(TeamEnter);
        m_PipeiEnter = GetTMButton(PipeiEnter);
        m_TeamEnter.MouseLeftButtonUp = s =>
        {
            //判断是否是组队区
            if (Global.IsForbidFun(2900, true))
                return;

            if (Global.isKuaFuMap())
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }

            if (TeamUIManager.HasTeam)
            {
                if (!CanEnter)
                {
                    //未开启提示
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANSHIJIANDUANXUE5190"), 0, MainHintLogic.HintIconType.Goods);//"当前时间段血色城堡尚未开启"
                }
                else if (yongZheData.MaxEnterNum >= 0 && yongZheData.enterCount >= 0 && (yongZheData.MaxEnterNum - yongZheData.enterCount) <= 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BENRICISHUYIYONG5221"), 0, MainHintLogic.HintIconType.Goods);
                }
                else
                {
                    if (TeamUIManager.IsMeLeader)
                    {
                        TeamUIManager.ShowConsumeGoodDialog(ActivityTeamType.XueSeChengBao, (activity, actionEvent) =>
                        {
                            switch (actionEvent)
                            {
                                case 1:
                                    TeamUIManager.TeamEnterHandler((int)TeamUIManager.TeamTargetType.XueSeChengBao);
                                    Close();
                                    break;
                                case 2:
                                    break;
                                case 3:
                                    TeamUIManager.TeamEnterHandler((int)TeamUIManager.TeamTargetType.XueSeChengBao);
                                    Close();
                                    break;
                                case 4:
                                    break;
                            }
                        });
                    }
                    else
                    {
                        TeamUIManager.TeamEnterHandler((int)TeamUIManager.TeamTargetType.XueSeChengBao);
                        Close();
                    }
                }
            }
            else
            {
                DalbeNo.MessageBox(TMLocalization.Get("STR_SHIFOUKAIQIZUDUI5222"), g =>
                {
                    if (TeamUIManager.IsMeLeader)
                    {
                        TeamUIManager.ShowConsumeGoodDialog(ActivityTeamType.XueSeChengBao, (activity, actionEvent) =>
                        {
                            switch (actionEvent)
                            {
                                case 1:
                                    TeamUIManager.TeamEnterHandler((int)TeamUIManager.TeamTargetType.XueSeChengBao);
                                    Close();
                                    break;
                                case 2:
                                    break;
                                case 3:
                                    TeamUIManager.TeamEnterHandler((int)TeamUIManager.TeamTargetType.XueSeChengBao);
                                    Close();
                                    break;
                                case 4:
                                    break;
                            }
                        });
                    }
                    else
                    {
                        TeamUIManager.TeamEnterHandler((int)TeamUIManager.TeamTargetType.XueSeChengBao);
                        Close();
                    }
                }, null, string.Empty, string.Empty, true);
            }
        };
        m_PipeiEnter.MouseLeftButtonUp = s =>
        {
            TeamUIManager.AutoMatchHandler((int)TeamUIManager.TeamTargetType.XueSeChengBao);
        };
    }
    protected override void InitializeComponent_Local()
    {
        // Moves the enter and team buttons side by side in the bottom row.
        m_BtnEnter.transform.localPosition = new Vector3(160, -268, -300);
        m_TeamEnter.transform.localPosition = new Vector3(370, -268, -300);

        m_BtnHint.transform.localPosition = new Vector3(45, 187, -300);

        // Widens the background sprite to 500 and sets its slice borders, so the stretched sprite
        // keeps its edge parts.
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().width = 500;
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().border = new Vector4(100, 100, 0, 0);
    }
    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Order matters. LoadStaticInfo must create yongZheData before StartCount ticks, because
        // UpdateOneSec reads it without a null check. The server request only sends; its answer
        // arrives later through HandleYongZheInfo.
        base.OnUILoadFinish(bSuccess);
        LoadStaticInfo();
        StartCount();
        RequesYongZheInfo();
        RefreshStaticUI();
        SetDescWidth(600);
        RefreshMatchState();
    }

    void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0;
        if (updateImmediately)
        {
            // Runs the first tick at once, so the label and CanEnter are valid before a full
            // second has passed.
            UpdateOneSec();
        }
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            //得到时间间隔
            m_TimeDelta += deltaTime;

            // Subtracting one keeps the leftover fraction, so the ticks don't drift. For example,
            // 0.6 s plus 0.5 s gives one tick with 0.1 s carried over. At most one tick runs per
            // frame, and any extra seconds fire on the following frames.
            if (m_TimeDelta > 1.0f)
            {
                UpdateOneSec();
                m_TimeDelta -= 1;
            }
        }
    }
    public override void Close()
    {
        // Stops the countdown so no tick runs while the window is closed.
        m_CountTime = false;
        m_TimeDelta = 0;
        base.Close();
    }

    void UpdateOneSec()
    {

        if (m_ActivityLeftTimeLb)
        {
            // Also recomputes CanEnter and crossDay from the opening times and the preparation
            // time each second.
            m_ActivityLeftTimeLb.text = ActivityTipManager.GetActivityTimeStr(yongZheData.beginTimeList, yongZheData.prepareTime, out CanEnter, out crossDay);
        }
    }

    //=========================================================================================
    protected override void OnBtnEnterClick(GameObject go)
    {
        //判断是否是组队区
        if (Global.IsForbidFun(2900, true))
            return;

        if (Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // Not open gives one hint. Open with the entries used up gives another. Only when neither
        // applies does the solo entry go through.
        if (!CanEnter)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANSHIJIANDUANXUE5190"), 0, MainHintLogic.HintIconType.Goods);//"当前时间段血色城堡尚未开启"
        }
        else
        {
            // Example: MaxEnterNum 3 and enterCount 3 leave 0, so the used-up hint shows. If
            // enterCount is -1 because no server reply has arrived, the check is skipped.
            if (yongZheData.MaxEnterNum >= 0 && yongZheData.enterCount >= 0 && (yongZheData.MaxEnterNum - yongZheData.enterCount) <= 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_BENRICISHUYIYONG5221"), 0, MainHintLogic.HintIconType.Goods);
            }
            else
            {
                ActivityItemXSCB.EnterFubenHandler(yongZheData.CurVOData);
            }

        }
    }

    private void OnBagNotEnoughCancelHandle()
    {
        // Acts only in the PaTa scene type. It closes the settlement and tower info windows and
        // then dispatches a dungeon script event.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.PaTa )
        {
            DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, false);
            DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ShiLuoZhiTaInfo, false);
            Global.GlobalEventDispatcher.dispatchEvent(new PlayGameContolEvent(PlayGameControlEvents.EventFuBen, new ScriptEventArgs
            {
                NpcID = 1000000,
                ScriptID = 10,
                Hint = 0,
            }));
        }
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        // Also hides this window type through DalbeNo, on top of the base close handling.
        DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_YongZheZhiLu, false);
    }
    //=========================================================================================

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_BLOODCASTLEUI_PATH;
    }
    //===========================================数据部分=====================================

    private void RequesYongZheInfo()
    {
        GameInstance.Game.SpriteBloodCastleInfo();
    }

    private void RefreshStaticUI()
    {
        if (yongZheData.CurVOData != null)
        {
            SetBaseInfo(yongZheData.CurVOData, true);
        }
        // Uses the raw difference without the -1 guards. Example: MaxEnterNum 2 and enterCount -1
        // before the reply give 3, so the button is enabled. If no entry matched, -1 and -1 give
        // 0, so it is disabled.
        m_BtnEnter.enabled = ((yongZheData.beginTimeList != null) && ((yongZheData.MaxEnterNum - yongZheData.enterCount) != 0));
    }

    void RefreshDynamicUI()
    {
        var infoList = new List<string>();

        if (yongZheData != null && yongZheData.CurVOData != null)
        {
            infoList.Add(string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(yongZheData.CurVOData.MinLevel, true, true), Global.SetLevel(yongZheData.CurVOData.MaxLevel, true, true)));
            infoList.Add(string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), yongZheData.CurVOData.HuoDongTime));
            infoList.Add(string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), yongZheData.CurVOData.HuoDongNum));
        }

        // Stays at zero when no config entry is set, so the count line still shows as 0/0.
        int vipLeftBC = 0;
        int vipTotalBC = 0;
        if (yongZheData != null && yongZheData.CurVOData != null)
            ActivityTipManager.GetActivityTimesInfo(yongZheData.CurVOData, out vipLeftBC, out vipTotalBC);
        // Shows used entries over total: total minus left, then total.
        infoList.Add(string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), (vipTotalBC - vipLeftBC), vipTotalBC));

        if (yongZheData != null && yongZheData.CurVOData != null)
        {
            string NeedGoods = yongZheData.CurVOData.NeedGoods;
            if (!string.IsNullOrEmpty(NeedGoods))
            {
                var goods = NeedGoods.Split(',');
                // Expects the form "id,count". Any other shape adds no cost line and no icon.
                // Non-numeric parts make int.Parse throw.
                if (goods.Length == 2)
                {
                    GoodsData gData = new GoodsData();
                    gData.GoodsID = int.Parse(goods[0]);
                    gData.GCount = int.Parse(goods[1]);
                    int totalCount = GoodsManager.GetTotalGoodsCountByID(gData.GoodsID);

                    // The item name is shown in "[f94f4f]" when the bag holds fewer than needed.
                    // Otherwise it uses the quality color.
                    infoList.Add(TMLocalization.Get("STR_JINRUXIAOHAO289") + (totalCount < gData.GCount ? "[f94f4f]" : GetColorFromQuality(gData.Quality)) + GetGoodsName(gData.GoodsID) + "x" + gData.GCount);

                    var icon = GoodIconManager.GetGoodsIcon();
                    icon.goodsData = gData;
                    // The icon hangs under the third child of the info grid, which is the row for
                    // the cost line. A new icon is made on every refresh.
                    icon.SetIconParent(m_InfoGridTrans.GetChild(2));
                    icon.NeedGoodsCount = gData.GCount;
                    icon.transform.localPosition = new Vector3(97, -48, 0);
                    icon.transform.localScale = new Vector3(0.3f, 0.3f, 0);
                    icon.BackgroundSprite.gameObject.SetActive(true);
                    icon.GoodsNum.gameObject.SetActive(false);
                    icon.OnMouseButtonUp = s =>
                    {
                        TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData);
                    };

                    // Shifts the icon right for these languages so it sits after the longer
                    // translated cost text.
                    if (TMLocalization.CurLanguage == "en")
                    {
                        icon.transform.localPosition = new Vector3(180, -48, 0);
                    }
                    if (TMLocalization.CurLanguage == "ina")
                    {
                        icon.transform.localPosition = new Vector3(163, -48, 0);
                    }
                    if (TMLocalization.CurLanguage == "ru")
                    {
                        icon.transform.localPosition = new Vector3(133, -48, 0);
                    }
                }
            }
        }
        SetInfoData(infoList);
    }

    string GetGoodsName(int id)
    {
        var goodVO = ConfigVO<GoodVO>.Instance.GetData(id);
        return goodVO.Title;
    }

    public string GetColorFromQuality(int i)//WeaponColor转颜色
    {
        // Returns NGUI inline color tags for qualities 0 to 5. Any other value falls back to white
        // "[ffffff]".
        switch (i)
        {
            case 0:
                return "[d2daf1]";//白
            case 1:
                return "[88f2a6]";//绿
            case 2:
                return "[89c1f5]";//蓝
            case 3:
                return "[c982f8]";//紫
            case 4:
                return "[ffc259]";//橙
            case 5:
                return "[ff77ac]";//红
            default:
                return "[ffffff]";//白
        }
    }

    private bool IsOverZhanLi()
    {
        // With zhanLi still at -1, any combat force of zero or more passes.
        return Global.Data.roleData.CombatForce >= yongZheData.zhanLi;
    }

    public void HandleYongZheInfo(string nSelfScore, int nEnterNum, string strName, string nTopScore)
    {
        // The reply may come before LoadStaticInfo has run, so the data object is created here if
        // needed.
        if (yongZheData == null)
        {
            yongZheData = new YongZheData();
        }
        // int.Parse throws on a score string that is not numeric.
        int topscore = int.Parse(nTopScore);
        yongZheData.enterCount = nEnterNum;
        yongZheData.selfPoint = int.Parse(nSelfScore);
        yongZheData.topRoleName = strName;
        // A negative top score is clamped to 0.
        yongZheData.topScore = (topscore >= 0) ? topscore : 0;
        RefreshDynamicUI();
    }

    void LoadStaticInfo()
    {
        if (yongZheData == null)
        {
            yongZheData = new YongZheData();
        }
        yongZheData.staticDataList = GetVoData(ActivityTeamType.XueSeChengBao);
        // Assumes the list has at least one entry. Index 0 is read without a count check.
        int firstMinLevel = yongZheData.staticDataList[0].MinLevel;
        for (int i = 0; i < yongZheData.staticDataList.Count; i++)
        {
            ActivityAllVO vo = yongZheData.staticDataList[i];
            int minLevel = vo.MinLevel;
            int maxLevel = vo.MaxLevel;
            int roleLevel = Global.Data.roleData.Level;

            // A player below the first entry's minimum level matches at i = 0. Example: with
            // ranges 50–99 and 100–149, level 30 picks the first entry and level 120 picks the
            // second. Level 200 matches none, so CurVOData stays null and the defaults remain.
            if ((roleLevel >= minLevel && roleLevel <= maxLevel) || (roleLevel < firstMinLevel))
            {
                string strDurTimeOpen = vo.OpenTime;
                string[] arrVipValue = ConfigSystemParam.GetSystemParamByName("VIPEnterDaimonSquareCountAddValue", true).Split(',');
                yongZheData.CurVOData = vo;
                yongZheData.beginTimeList = UIHelper.ParserTimeListString(strDurTimeOpen);
                yongZheData.prepareTime = vo.ReadyTime;
                yongZheData.minLevel = minLevel;
                yongZheData.maxLevel = maxLevel;
                // Total daily entries are the config entry count plus the VIP bonus for this
                // activity.
                yongZheData.MaxEnterNum = vo.ActivityTime + VipManager.GetVIPBloodCast();
                yongZheData.zhanLi = vo.ComZhanLi;
                yongZheData.AwardGoodsList = vo.AwardGoods;
                yongZheData.mapCode = vo.HuoDongMap;
                break;
            }
        }

    }

    public void RefreshMatchState()
    {
        // The label toggles between auto-match and cancel-match only while this activity is the
        // current team target. Other targets always show auto-match. Match states other than these
        // two leave the label as it is.
        if (TeamUIManager.CurTeamTarget == (int)TeamUIManager.TeamTargetType.XueSeChengBao)
        {
            switch (TeamUIManager.MatchState)
            {
                case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                    m_PipeiEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
                    break;

                case TeamUIManager.NewTeamAutoMatchState.Matching:
                    //已在匹配中
                    m_PipeiEnter.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
                    break;
            }
        }
        else
        {
            m_PipeiEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
        }
    }
}
