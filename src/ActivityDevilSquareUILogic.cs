/*
 * Drives the EMoGuangChang activity window. On initialization it hides that activity's tip, sends
 * a server query with the role id, and picks the DemonVO and ActivityAllVO rows whose inclusive
 * level range holds the player's level. It then fills the info grid and starts a countdown label
 * that refreshes about once per second. Each refresh also sets isTimeToBegin, which the solo and
 * team enter paths check along with the entry count that NotifyHuoDongData stores. The team button
 * offers to form a team when there is none; for a leader it opens a consume-goods dialog, where
 * events 1 and 3 enter and close the window and events 2 and 4 do nothing. The match button calls
 * AutoMatchHandler, and SetMatchState and RefreshMatchState relabel it.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;

public class ActivityDevilSquareUILogic : ActivityShowUIBaseLogic
{
    protected UISprite   m_ActivityLeftTimeSp;
    protected UILabel    m_ActivityLeftTimeLb;
    protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";

    /// <summary>
    /// Open-time entries parsed from the chosen row's OpenTime, handed to GetActivityTimeStr on
    /// every tick and cleared by Close.
    /// </summary>
    protected List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();
    private const string TeamEnter = "TeamEnter";
    private const string PipeiEnter = "PipeiEnter";
    private TMButton m_TeamEnter;
    private TMButton m_PipeiEnter;

    protected ActivityAllVO m_CurVO;
    protected ListView<ActivityAllVO> m_VODatas;
    /// <summary>
    /// Seconds accumulated since the last label refresh; Update only advances it while StartCount
    /// has set m_CountTime.
    /// </summary>
    private float m_TimeDelta = 0;
    private bool m_CountTime = false;
    private int PrepareTime;
    /// <summary>
    /// Daily entry limit, which is the row's ActivityTime plus the VIP bonus. While curEnterNum is
    /// still -1 (no count received yet), the limit check in the enter paths is skipped.
    /// </summary>
    private int MaxEnterNum = 0;
    private int _mapCode = 0;
    /// <summary>
    /// Written by UpdateOneSec through GetActivityTimeStr; both enter paths refuse entry while it
    /// is false.
    /// </summary>
    private bool isTimeToBegin = false;
    private int curEnterNum = -1;

    /// <summary>
    /// Assigned in InitData to the first DemonVO whose level range holds the player's level.
    /// </summary>
    private DemonVO curDemon;
    private bool crossDay = false;

    #region inherit methods
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_EMoGuangChang;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// 初始化界面成功数据
    /// </summary>
    /// <param name="bSuccess">true成功, false失败</param>
    /// 
    protected override void InitializeComponent(bool bSuccess)
    {
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.DaimonSquare, false);
        base.InitializeComponent(bSuccess);
        m_ActivityLeftTimeSp = GetSprite(n_ActivityLeftTimeSp, m_ActivityPanel);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_TeamEnter = GetTMButton(TeamEnter);
        m_PipeiEnter = GetTMButton(PipeiEnter);
        m_TeamEnter.MouseLeftButtonUp = (obj) =>
        {
            if (Global.IsForbidFun(2901, true))
            {
                return;
            }
            if (Global.isKuaFuMap(-1, true))
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }
            if (TeamUIManager.HasTeam)
            {
                if (!isTimeToBegin)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHIHUODONG5077"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                else if (MaxEnterNum >= 0 && curEnterNum >= 0 && (MaxEnterNum - curEnterNum) <= 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BENRICISHUYIYONG5221"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                if (TeamUIManager.IsMeLeader)
                {
                    TeamUIManager.ShowConsumeGoodDialog(ActivityTeamType.EMoGuangChang, delegate(ActivityAllVO activityAllVo, byte actionEvent)
                    {
                        switch (actionEvent)
                        {
                            case 1:
                                TeamUIManager.TeamEnterHandler(5);
                                Close();
                                break;
                            case 2:
                                break;
                            case 3:
                                TeamUIManager.TeamEnterHandler(5);
                                Close();
                                break;
                            case 4:
                                break;
                        }
                    });
                }
                else
                {
                    TeamUIManager.TeamEnterHandler(5);
                    Close();
                }
            }
            else
            {
                DalbeNo.MessageBox(TMLocalization.Get("STR_SHIFOUKAIQIZUDUI5222"), delegate(GameObject g)
                {
                    if (TeamUIManager.IsMeLeader)
                    {
                        TeamUIManager.ShowConsumeGoodDialog(ActivityTeamType.EMoGuangChang, delegate(ActivityAllVO activityAllVo, byte actionEvent)
                        {
                            switch (actionEvent)
                            {
                                case 1:
                                    TeamUIManager.TeamEnterHandler(5);
                                    Close();
                                    break;
                                case 2:
                                    break;
                                case 3:
                                    TeamUIManager.TeamEnterHandler(5);
                                    Close();
                                    break;
                                case 4:
                                    break;
                            }
                        });
                    }
                    else
                    {
                        TeamUIManager.TeamEnterHandler(5);
                        Close();
                    }
                });
            }
        };
        m_PipeiEnter.MouseLeftButtonUp = (obj) =>
        {
            TeamUIManager.AutoMatchHandler(5);
        };
        SpriteQureyDaimonSquareInfo();
        InitData();
        RefreshMatchState();
    }
    #endregion

    protected override void InitializeComponent_Local()
    {
        m_BtnEnter.transform.localPosition = new Vector3(160, -268, -300);
        m_TeamEnter.transform.localPosition = new Vector3(370, -268, -300);
        m_InfoGrid.transform.localPosition = new Vector3(-430, 53, 0);
        m_BtnHint.transform.localPosition = new Vector3(45, 187, -300);
        // Widens the Sprite5 background and sets its slice border.
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().width = 500;
        m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().border = new Vector4(100, 100, 0, 0);
    }

    public override void Close()
    {
        // Clears the chosen row, the list, the parsed times and the counts, so a reopened window
        // derives them again in InitData.
        m_CurVO = null;
        m_VODatas = null;
        beginTimeList.Clear();
        PrepareTime = 0;
        MaxEnterNum = 0;
        _mapCode = 0;
        base.Close();
    }

    /// <summary>
    /// 获取界面窗口布局文件
    /// </summary>
    /// <returns></returns>
    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_EMOGUANGCHANG_PATH;
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        // After the base close handling, also calls DalbeNo.UI for this window type.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_EMoGuangChang, false, false, true, true, null);
    }

    protected override void OnBtnEnterClick(GameObject go)
    {
        if (Global.IsForbidFun(2901, true))
        {
            return;
        }
        if (Global.isKuaFuMap(-1, true))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // Checks run in order: function 2901, KuaFu map, open time, remaining entries. For
        // example, MaxEnterNum 3 with curEnterNum 3 leaves 0 and is blocked, while curEnterNum -1
        // skips the count check.
        if (!isTimeToBegin)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHIHUODONG5077"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        else if (MaxEnterNum >= 0 && curEnterNum >= 0 && (MaxEnterNum - curEnterNum) <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_BENRICISHUYIYONG5221"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // m_CurVO is the row picked by InitData; it stays null when no row matched the player's
        // level.
        ActivityItemEMGC.EnterFubenHandler(m_CurVO);
    }

    /// <summary>
    /// Enters with the team and closes the window, skipping the time and count checks done by the
    /// team button handler.
    /// </summary>
    void OnClickTeamEnter()
    {
        if (Global.IsForbidFun(2901, true))
        {
            return;
        }
        TeamUIManager.TeamEnterHandler(5);
        Close();
    }

    void OnClickAutoSuit()
    {
        TeamUIManager.AutoMatchHandler(5);
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        // Resets the accumulator so the next tick comes a full second after the immediate refresh.
        m_TimeDelta = 0;
        if (updateImmediately)
        {
            UpdateOneSec();
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            // Fires at most once per frame and carries the remainder. For example, frames of 0.6
            // and 0.6 reach 1.2, refresh once and leave 0.2.
            m_TimeDelta += deltaTime;
            if (m_TimeDelta > 1)
            {
                UpdateOneSec();
                m_TimeDelta -= 1;
            }
        }
    }

    void UpdateOneSec()
    { 
        if(m_ActivityLeftTimeLb)
        {
            // GetActivityTimeStr builds the text from the parsed times and PrepareTime, and sets
            // isTimeToBegin through its out parameter on every tick.
            m_ActivityLeftTimeLb.text = ActivityTipManager.GetActivityTimeStr(beginTimeList, PrepareTime, out isTimeToBegin, out crossDay);
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitData()
    {
        var allDemonData = DemonVO.GetAllData();
        if(allDemonData == null)
        {
            return;
        }
        // The first DemonVO whose MinLevel..MaxLevel range holds the level wins; if none matches,
        // curDemon keeps its previous value.
        for (int i = 0; i < allDemonData.Count; i++)
        {
            DemonVO vo = allDemonData[i];
            int minL = vo.MinLevel;
            int maxL = vo.MaxLevel;
            int level = Global.Data.roleData.Level;
            if (level <= maxL && level >= minL)
            {
                curDemon = vo;
                break;
            }
        }
        m_VODatas = GetVoData(ActivityTeamType.EMoGuangChang);
        // With no config list the method returns here, so PrepareTime, the counts and the
        // countdown are never set.
        if (m_VODatas == null)
        {
            return;
        }
        PrepareTime = 0;
        // Only the first matching row is used. For example, rows 1–100 and 101–200 with level 150
        // pick the second. If no row matches, m_CurVO stays null and the timer never starts.
        for (int i = 0; i < m_VODatas.Count; i++)
        {
            ActivityAllVO vo = m_VODatas[i];
            int minL = vo.MinLevel;
            int maxL = vo.MaxLevel;
            int level = Global.Data.roleData.Level;
            if (level <= maxL && level >= minL)
            {
                m_CurVO = vo;
                // Worked example: ActivityTime 2 plus a VIP bonus of 1 gives a limit of 3.
                MaxEnterNum = vo.ActivityTime + VipManager.GetVIPEMoGuangChang();
                _mapCode = vo.HuoDongMap;
                Global.GameDebugError(TMLocalization.Get("STR_EMOGUANGCHANGLUOJI5223"),_mapCode,vo.ID,m_VODatas.Count);
                string[] strings = ConfigSystemParam.GetSystemParamByName("VIPEnterDaimonSquareCountAddValue").Split(',');

                PrepareTime = vo.ReadyTime;
                beginTimeList = UIHelper.ParserTimeListString(vo.OpenTime);
                // Keys are info-grid slots: 0 level range, 1 time, 2 player count, 3 entries
                // (shown as 0 used until NotifyHuoDongData rewrites slot 3), 4 entry cost.
                Dictionary<int, string> infoData = new Dictionary<int, string>();
                infoData.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(minL), Global.SetLevel(maxL)));
                infoData.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), vo.HuoDongTime));
                infoData.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), vo.HuoDongNum));
                infoData.Add(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), 0, vo.ActivityTime + VipManager.GetVIPEMoGuangChang()));
                if (m_CurVO != null)
                {
                    var strGoods = m_CurVO.NeedGoods;
                    if (!string.IsNullOrEmpty(strGoods))
                    {
                        // NeedGoods is read as "goodsId,count". Any other number of parts adds no
                        // cost slot, and a non-numeric part throws from int.Parse.
                        string[] strs = strGoods.Split(',');
                        if (strs.Length == 2)
                        {
                            var tempGoodsdata = new GoodsData();
                            tempGoodsdata.GoodsID = int.Parse(strs[0]);
                            tempGoodsdata.GCount = int.Parse(strs[1]);
                            int goodsCount = GoodsManager.GetTotalGoodsCountByID(tempGoodsdata.GoodsID);

                            // The item name uses the [FF0000] tag when the held count is below the
                            // required count; otherwise it uses GetColorFromQuality.
                            infoData.Add(4, TMLocalization.Get("STR_JINRUXIAOHAO289") + (goodsCount < tempGoodsdata.GCount ? "[FF0000]" : GetColorFromQuality(tempGoodsdata.Quality)) + GetGoodsName(tempGoodsdata.GoodsID) + "x" + tempGoodsdata.GCount);
                            var goodsImg = GoodIconManager.GetGoodsIcon();
                            goodsImg.goodsData = tempGoodsdata;
                            // The cost icon is placed under the info grid's third child, then
                            // scaled and positioned there.
                            goodsImg.SetIconParent(m_InfoGridTrans.GetChild(2));

                            goodsImg.NeedGoodsCount = tempGoodsdata.GCount;
                            goodsImg.transform.localPosition = new Vector3(97, -48);
                            goodsImg.transform.localScale = new Vector3(0.3f, 0.3f, 0);
                            goodsImg.BackgroundSprite.gameObject.SetActive(true);
                            goodsImg.GoodsNum.gameObject.SetActive(false);
                            goodsImg.OnMouseButtonUp = (s) =>
                            {
                                TMTools.ShowTip(goodsImg, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodsImg.goodsData, true);
                            };
                            // These language codes override the icon's x position; every other
                            // language keeps 97.
                            if (TMLocalization.CurLanguage == "en")
                            {
                                goodsImg.transform.localPosition = new Vector3(180, -48);
                            }
                            if (TMLocalization.CurLanguage == "ina")
                            {
                                goodsImg.transform.localPosition = new Vector3(163, -48);
                            }
                            if (TMLocalization.CurLanguage == "ru")
                            {
                                goodsImg.transform.localPosition = new Vector3(133, -48);
                            }
                        }
                    }
                }

                // Applies the text and base info, then starts the countdown with an immediate
                // refresh; break stops the scan at this row.
                SetInfoData(infoData);
                SetBaseInfo(vo, true);
                StartCount();
                break;
            }
        }
    }

    /// <summary>
    /// 获取物品名称
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private string GetGoodsName(int id)
    {
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(id);
        return goodVO.Title;
    }

    /// <summary>
    /// 获取颜色
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public string GetColorFromQuality(int i)
    {
        // Quality values 0–5 map to fixed colour tags; any other value falls back to [ffffff].
        switch (i)
        {
            case 0: return "[d2daf1]";
            case 1: return "[88f2a6]";
            case 2: return "[89c1f5]";
            case 3: return "[c982f8]";
            case 4: return "[ffc259]";
            case 5: return "[ff77ac]";
        }
        return "[ffffff]";
    }

    /// <summary>
    /// 查询恶魔广场信息
    /// </summary>
    public static void SpriteQureyDaimonSquareInfo()
    {
        // Skips the query when not in game or when there is no network object.
        if (!Global.Data.PlayGame)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }
        // The payload is the current session's role id, passed through GetStringWithSplitStr with
        // ":" as separator.
        string extern_info = TMTools.GetStringWithSplitStr(":", GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString());
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QUERYDAIMONSQUAREINFO, extern_info);
    }

    /// <summary>
    /// 通知活动数据
    /// </summary>
    /// <param name="nSelfScore"></param>
    /// <param name="nEnterNum"></param>
    /// <param name="strName"></param>
    /// <param name="nTopScore"></param>
    public void NotifyHuoDongData(string nSelfScore, int nEnterNum, string strName, string nTopScore)
    {
        // A top score of "-1" or "0", or a name of "-1", means no record: the score becomes empty
        // and the name becomes the STR_Common_None text.
        if ("-1" == nTopScore || "0" == nTopScore || "-1" == strName)
        {
            nTopScore = string.Empty;
            strName = TMLocalization.Get("STR_Common_None");
        }

        string roleName = Global.Data.roleData.RoleName;
        if ("0" == nSelfScore || "-1" == nSelfScore)
        {
            roleName = TMLocalization.Get("STR_Common_None");
            nSelfScore = "0";
        }
        // Keeps the used count for the enter checks and rewrites slot 3 as used/max. The colour is
        // f94f4f only when the remainder is exactly 0; for example, 3 of 3 gives f94f4f and 2 of 3
        // gives ffffff.
        curEnterNum = nEnterNum;
        ModifyInfoData(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5225"), nEnterNum, MaxEnterNum,(MaxEnterNum - nEnterNum) != 0 ? "ffffff" : "f94f4f"));
    }


    public void SetMatchState(TeamUIManager.NewTeamAutoMatchState state)
    {
        // States other than NotMatch and Matching leave the label unchanged.
        switch (state)
        {
            case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                m_PipeiEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
                break;
            case TeamUIManager.NewTeamAutoMatchState.Matching:
                m_PipeiEnter.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
                break;
        }
    }

    public void RefreshMatchState()
    {
        // MatchState is shown only when the team target is 5, the value passed to the enter and
        // match handlers; any other target shows the STR_ZIDONGPIPEI34 text.
        if (TeamUIManager.CurTeamTarget == 5)
        {
            switch (TeamUIManager.MatchState)
            {
                case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                    m_PipeiEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
                    break;
                case TeamUIManager.NewTeamAutoMatchState.Matching:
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
