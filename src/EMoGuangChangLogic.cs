/*
 * Drives a full-screen panel for one level-gated, timed activity. Once the layout loads, it wires
 * the buttons and sends a query command carrying the role ID. It then picks the first DemonVO row
 * whose level range contains the role's level. That row supplies the map ID, the entry cap, the
 * preparation seconds, the daily start times and the rewards, and it starts a coroutine that
 * recomputes the schedule window every half second and rewrites the countdown label. The
 * coroutine's isTimeToBegin flag decides whether the submit button sends the enter request, while
 * NotifyHuoDongData fills the score and entry labels using the MaxEnterNum that InitData set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.Common;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using System;
public class EMoGuangChangLogic : TMUIBase
{
    private const string Btn_Help                           = "Btn_Help";
    private const string Btn_Submit                         = "Btn_Submit";
    private const string Btn_CloseHelp                      = "Btn_CloseHelp";
    private const string Spr_HelpBak                        = "Spr_HelpBak";
    private const string Close_Button                       = "Close_Button";
    private const string Lbl_ActivityName                   = "Lbl_ActivityName";
    private const string Lbl_ActivityLeftTime               = "Lbl_ActivityLeftTime";
    private const string Lbl_ActivitInfoTitle               = "Lbl_ActivitInfoTitle";
    private const string Lbl_ActivitRecordTitle             = "Lbl_ActivitRecordTitle";
    private const string Lbl_ActivitAwardTitle              = "Lbl_ActivitAwardTitle";
    private const string Lbl_NeedLevel                      = "Lbl_NeedLevel";
    private const string Lbl_NeedTime_LeftCount             = "Lbl_NeedTime_LeftCount";
    private const string Lbl_NeedZhanDouLi                  = "Lbl_NeedZhanDouLi";
    private const string Lbl_TopRecord                      = "Lbl_TopRecord";
    private const string Lbl_MyRecord                       = "Lbl_MyRecord";
    private const string Lbl_ActivityHelp                   = "Lbl_ActivityHelp";
    private const string Lbl_SecCenterLabel                 = "Lbl_SecCenterLabel";
    private const string HelpPart                           = "HelpPart";
    private const string ActivityInfoGrid                   = "ActivityInfoGrid";
    private const string ActivityRecordGrid                 = "ActivityRecordGrid";
    private const string ActivityAwardGrid                  = "ActivityAwardGrid";
    private const string NetImg_AcitvityIcon                = "NetImg_AcitvityIcon";

    /// <summary>
    /// Assigned in OnUILoadFinish and reset to null in Close, so other code can reach the panel
    /// through it while its widgets exist.
    /// </summary>
    public static EMoGuangChangLogic Instance = null;

    private TMButton m_Btn_Help;
    private TMButton m_Btn_Submit;
    private TMButton m_Btn_CloseHelp;
    private UISprite m_Spr_HelpBak;
    private TMButton m_Close_Button;
    private UILabel m_Lbl_ActivityName;
    private UILabel m_Lbl_ActivityLeftTime;
    private UILabel m_Lbl_ActivitInfoTitle;
    private UILabel m_Lbl_ActivitRecordTitle;
    private UILabel m_Lbl_ActivitAwardTitle;
    private UILabel m_Lbl_NeedLevel;
    private UILabel m_Lbl_NeedTime_LeftCount;
    private UILabel m_Lbl_NeedZhanDouLi;
    private UILabel m_Lbl_TopRecord;
    private UILabel m_Lbl_MyRecord;
    private UILabel m_Lbl_ActivityHelp;
    private UILabel m_Lbl_SecCenterLabel;
    private GameObject m_HelpPart;
    private UIGrid m_ActivityInfoGrid;
    private UIGrid m_ActivityRecordGrid;
    private UIGrid m_ActivityAwardGrid;
    private ShowNetImage m_NetImg_AcitvityIcon;
    /// <summary>
    /// TimerOut reads these start times as seconds after midnight, and its bracketing search only
    /// finds a pair when they ascend. InitData fills the list from the matched row.
    /// </summary>
    private List<int> beginTimeList;
    /// <summary>
    /// Counted in seconds after a start time. Zero or less makes TimerOut leave the countdown label
    /// untouched.
    /// </summary>
    private int PrepareTime;//活动准备时间
    /// <summary>
    /// The row's base count plus the VIP bonus. NotifyHuoDongData subtracts the entries already
    /// used from it.
    /// </summary>
    private int MaxEnterNum;//每日进入次数
    /// <summary>
    /// ID of the matched DemonVO row, passed as the instance ID when entering. It stays 0 when no
    /// row matches.
    /// </summary>
    private int _mapCode = 0;
    /// <summary>
    /// Written by TimerOut and true only inside an entry span. The submit handler refuses to enter
    /// whenever it is false.
    /// </summary>
    private bool isTimeToBegin = false;
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_EMoGuangChang;  
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Closing an already-open panel first stops its countdown coroutine and resets the counts
        // before the layout loads again.
        if (isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_ACTIVITY_EMOGUANGCHANG_PATH);
        OpenForm();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        Instance = this;
    }

    public override void Close()
    {
        base.Close();

        // Stopping coroutines ends TimerOut. Clearing beginTimeList would also make a TimerOut
        // that is still running break on its next pass.
        if (aTmUIPanel != null)
            aTmUIPanel.StopAllCoroutines();
        if (beginTimeList != null)
            beginTimeList.Clear();
        PrepareTime = 0;
        MaxEnterNum = 0;
        _mapCode = 0;
        Instance = null;
    }

    /// <summary>
    /// A failed load closes the panel. Otherwise this caches the widgets and attaches the click
    /// handlers; the submit handler shows a hint instead of entering outside an entry span. It then
    /// resets the schedule state and calls InitData last, so InitData always starts from an empty
    /// list and zero counts.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_Btn_Help = GetTMButton(Btn_Help);
        m_Btn_Submit = GetTMButton(Btn_Submit);
        m_Btn_CloseHelp = GetTMButton(Btn_CloseHelp);
        m_Spr_HelpBak = GetSprite(Spr_HelpBak);
        m_Close_Button = GetTMButton(Close_Button);
        m_Lbl_ActivityName = GetLabel(Lbl_ActivityName);
        m_Lbl_ActivityLeftTime = GetLabel(Lbl_ActivityLeftTime);
        m_Lbl_ActivitInfoTitle = GetLabel(Lbl_ActivitInfoTitle);
        m_Lbl_ActivitRecordTitle = GetLabel(Lbl_ActivitRecordTitle);
        m_Lbl_ActivitAwardTitle = GetLabel(Lbl_ActivitAwardTitle);
        m_Lbl_NeedLevel = GetLabel(Lbl_NeedLevel);
        m_Lbl_NeedTime_LeftCount = GetLabel(Lbl_NeedTime_LeftCount);
        m_Lbl_NeedZhanDouLi = GetLabel(Lbl_NeedZhanDouLi);
        m_Lbl_TopRecord = GetLabel(Lbl_TopRecord);
        m_Lbl_MyRecord = GetLabel(Lbl_MyRecord);
        m_Lbl_SecCenterLabel = GetLabel(Lbl_SecCenterLabel);
        m_Lbl_ActivityHelp = GetLabel(Lbl_ActivityHelp);
        m_HelpPart = GetGameObject(HelpPart);
        m_ActivityInfoGrid = GetGrid(ActivityInfoGrid);
        m_ActivityRecordGrid = GetGrid(ActivityRecordGrid);
        m_ActivityAwardGrid = GetGrid(ActivityAwardGrid);
        m_NetImg_AcitvityIcon = GetNetImage(NetImg_AcitvityIcon);

        m_Btn_Help.MouseLeftButtonUp = (GameObject s) =>
        {
            m_HelpPart.SetActive(true);
        };
        m_Btn_CloseHelp.MouseLeftButtonUp = (GameObject s) =>
        {
            m_HelpPart.SetActive(false);
        };
        m_Btn_Submit.MouseLeftButtonUp = (GameObject s) =>
        {
            if(!isTimeToBegin)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHIHUODONG5077"));
                return;
            }
            SpriteEnterFuBen(_mapCode);
        };
        m_Close_Button.MouseLeftButtonUp = (GameObject s) =>
        {
            Close();
        };

        beginTimeList = new List<int>();
        PrepareTime = 0;
        MaxEnterNum = 0;
        _mapCode = 0;

        m_Lbl_ActivityName.text = TMLocalization.Get("STR_EMOGUANGCHANG1061");
        m_Lbl_ActivitInfoTitle.text = TMLocalization.Get("STR_HUODONGXINXI");
        m_Lbl_ActivitRecordTitle.text = TMLocalization.Get("STR_HUODONGTONGJI");
        m_Lbl_ActivitAwardTitle.text = TMLocalization.Get("STR_HUODONGJIANGLI");
        m_Lbl_SecCenterLabel.text = string.Empty;

        m_NetImg_AcitvityIcon.URL = "NetImages/GameRes/MU2Images/Activity/ChiSeYaoSaiPeiTu.png";
        InitData();
    }

    /// <summary>
    /// Sends the info query, then scans the DemonVO table in order and uses only the first row
    /// whose MinLevel..MaxLevel range contains the role's level. Both bounds are inclusive, so
    /// level 50 matches a 40–50 row. A null table returns before the help text or the button is
    /// touched.
    /// </summary>
    public void InitData()
    {
        SpriteQureyDaimonSquareInfo();
        PrepareTime = 0;
        ListView<DemonVO> demons = DemonVO.GetAllData();
        if (demons == null)
        {
            return;
        }
        DemonVO demonVO;
        m_Lbl_ActivityHelp.text = TMLocalization.Get("STR_JIBAIGUAIWUHUODE277");
        m_Spr_HelpBak.height = 260;
        // Disabled up front and re-enabled only inside the match, so a role outside every level
        // range cannot press it and no countdown starts.
        m_Btn_Submit.isEnabled = false;
        for (int i = 0; i < demons.Count; i++)
        {
            demonVO = demons[i];
            int minLevel = demonVO.MinLevel;
            int maxLevel = demonVO.MaxLevel;
            int level = Global.Data.roleData.Level;
            if (level <= maxLevel && level >= minLevel)
            {
                _mapCode = demonVO.ID;
                // Example: a row with MaxEnter 2 and a VIP bonus of 1 gives MaxEnterNum 3.
                MaxEnterNum = demonVO.MaxEnter + VipManager.GetVIPEMoGuangChang();
                int zhanli = demonVO.ZhanLi;
                string award = demonVO.Award;
                // int.Parse throws on an empty or non-numeric string, which aborts the rest of
                // this method.
                PrepareTime = int.Parse(demonVO.PrepareTime);//准备时间
                string time = demonVO.BeginTime;
                beginTimeList = UIHelper.ParserTimeArrayString2(time);
                m_Btn_Submit.isEnabled = true;
                m_Lbl_NeedZhanDouLi.text = Global.GetLang(string.Format(TMLocalization.Get("STR_TUIJIANZHANDOULI5079"), zhanli));
                m_Lbl_NeedLevel.text = Global.GetLang(string.Format(TMLocalization.Get("STR_JINRUDENGJI281"), Global.SetLevel(minLevel, true), Global.SetLevel(maxLevel, true)));

                List<GoodsData> awardList = UIHelper.ParseRewardGoodsList(award);
                AddAwardGoods(awardList);

                //倒计时
                StartCoroutine(TimerOut(), "EMoGuangChangLogic.TimerOut");

                // Stops at the first match, so overlapping level ranges resolve to the earlier row
                // and only one countdown is started.
                break;
            }
        }
    }

    /// <summary>
    /// Ticks every 0.5 s until the label is gone or the start-time list is empty. It keeps a window
    /// [beginTime, nextTime) in seconds after midnight and recomputes it only when the current time
    /// leaves that window. Both bounds start at 0, so the first pass always recomputes.
    /// </summary>
    IEnumerator TimerOut()
    {
        int beginTime = 0;
        int nextTime = 0;
        while (true)
        {
            if (m_Lbl_ActivityLeftTime == null || beginTimeList == null || beginTimeList.Count == 0)
                break;

            DateTime now = Global.GetCorrectDateTime();
            // Example: 20:05:30 gives 20*3600 + 5*60 + 30 = 72330.
            int currentTime = now.Hour * 3600 + now.Minute * 60 + now.Second;

            bool noCanfig = false;
            if (currentTime < beginTime || nextTime <= currentTime)
            {
                noCanfig = false;
                if (beginTimeList == null)
                {
                    noCanfig = true;
                }
                else if (beginTimeList.Count == 1)
                {
                    // With one start time, the choice of nextTime depends on the previous pass.
                    // For the list [72000] at 36000, the first pass (nextTime 0) sets nextTime
                    // 158400. The next pass is below beginTime, finds 36000 <= 158400 and sets
                    // nextTime 72000.
                    beginTime = beginTimeList[0];
                    if (currentTime <= nextTime)
                    {
                        nextTime = beginTimeList[0];
                    }
                    else
                    {
                        nextTime = beginTimeList[0] + 3600 * 24;
                    }
                }
                else if (beginTimeList.Count >= 2)
                {
                    // With several times, the first and the last bracket the day. Inside them the
                    // loop narrows to the adjacent pair, so [36000, 54000, 72000] at 60000 gives
                    // 54000..72000.
                    beginTime = beginTimeList[0];
                    nextTime = beginTimeList[beginTimeList.Count - 1];

                    if (currentTime >= beginTime && currentTime < nextTime)//当前时间在开始结束之间
                    {
                        for (int i = 0; i < beginTimeList.Count - 1; i++)
                        {
                            if (currentTime >= beginTimeList[i] && currentTime < beginTimeList[i + 1])
                            {
                                beginTime = beginTimeList[i];
                                nextTime = beginTimeList[i + 1];
                                break;
                            }

                        }
                    }
                    else if (currentTime < beginTime)
                    {
                        // Before the day's first time, the window starts at yesterday's last time,
                        // written as the negative offset last − 86400.
                        beginTime = nextTime - 3600 * 24;
                        nextTime = beginTimeList[0];
                    }
                    else
                    {
                        // After the last time, the window runs to tomorrow's first time, 86400 s
                        // beyond today's first entry.
                        beginTime = nextTime;
                        nextTime = beginTimeList[0] + 3600 * 24;
                    }
                }
            }

            if (noCanfig || PrepareTime <= 0)
            {
                //无配置或准备时间为0
            }
            else if (currentTime >= beginTime && beginTimeList.Count == 2 && beginTimeList[1] >= currentTime && currentTime >= beginTimeList[0])
            {
                // This branch is checked before the preparation case. For a list of exactly two
                // times, any moment between them shows the time left until the second one and
                // keeps entry closed.
                isTimeToBegin = false;
                m_Lbl_ActivityLeftTime.text = "[677880]" + TMLocalization.Get("STR_HUODONGSHENGYUSHIJIAN5081") + "\n[-][3eb431]"+UIHelper.FormatSecs(nextTime - currentTime, "-")+"[-]";//nextTime距离活动结束时间
            }

            else if (currentTime >= beginTime && PrepareTime + beginTime >= currentTime)
            {
                // Entry is open from beginTime through beginTime + PrepareTime inclusive. With
                // beginTime 72000 and PrepareTime 300, the label counts down 200 s at 72100.
                isTimeToBegin = true;
                m_Lbl_ActivityLeftTime.text = "[677880]" + TMLocalization.Get("STR_RUCHANGSHENGYUSHIJIAN5082") + "\n[-][3eb431]" + UIHelper.FormatSecs((beginTime + PrepareTime) - currentTime, "-")+ "[-]";//提前入场
            }
            else if (nextTime >= currentTime)
            {
                isTimeToBegin = false;
                // Outside the entry span the label counts down to nextTime. In the one-time
                // example, opened at 72100 and now at 72400, it shows 158400 − 72400 = 86000 s.
                m_Lbl_ActivityLeftTime.text = "[677880]" + TMLocalization.Get("STR_KAIQISHENGYUSHIJIAN5083") + "\n"+UIHelper.FormatSecs((nextTime - currentTime), string.Empty);//下次活动时间
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Rebuilds the reward grid from the parsed list. Each icon is a local declared inside the
    /// loop, so every click closure shows the tip for its own icon. Items without a GoodVO entry
    /// get only their ID and no click handler.
    /// </summary>
    void AddAwardGoods(List<GoodsData> list)
    {
        m_ActivityAwardGrid.ClearListBox();
        for (int i = 0; i < list.Count; i++)
        {
            GoodsIcon icon = GoodIconManager.GetGoodsIcon();
            var vo = ConfigVO<GoodVO>.Instance.GetData(list[i].GoodsID);
            if (vo != null)
            {
                icon.goodsData = list[i];
                icon.OnMouseButtonUp = (GameObject s) =>
                {
                    TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData, true);
                };
            }
            else
            {
                icon.GoodsId = list[i].GoodsID;
            }

            m_ActivityAwardGrid.AddChildToListBox(icon);
        }
    }

    /// <summary>
    /// 查询恶魔广场信息
    /// </summary>
    public void SpriteQureyDaimonSquareInfo()
    {
        // Returns silently when not in game or without a network object, so no query is sent.
        if (!Global.Data.PlayGame)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }
        // The payload is the current role ID as text, passed through the ':' joiner as its only
        // field.
        string sendCmdContent = TMTools.GetStringWithSplitStr(":",
                                                GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString());

        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QUERYDAIMONSQUAREINFO, sendCmdContent);
    }

    /// <summary>
    /// 请求进入恶魔广场
    /// </summary>
    public void SpriteEnterFuBen(int fuBenID)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }

        // A true result from PlayZone.OnPreChangeMap(-1) cancels the request before the network
        // check.
        if (PlayZone.OnPreChangeMap(-1))
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }
        string sendCmdContent = TMTools.GetStringWithSplitStr(":",
                                               GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString(), fuBenID);
        GameInstance.Game.SpriteEnterFuBen(fuBenID);
    }

    /// <summary>
    /// Fills the record labels from values passed as strings. A top score of "-1" or "0", or a name
    /// of "-1", blanks the score and uses the localized none text as the name.
    /// </summary>
    public void NotifyHuoDongData(string nSelfScore, int nEnterNum, string strName, string nTopScore)
    {
        if ("-1" == nTopScore || 
            "0" == nTopScore || 
            "-1" == strName)
        {
            nTopScore = string.Empty;
            strName = TMLocalization.Get("STR_Common_None");
        }

        string selfName = Global.Data.roleData.RoleName;
        if ("0" == nSelfScore || "-1" == nSelfScore)
        {
            selfName = TMLocalization.Get("STR_Common_None");
            nSelfScore = "0";
        }
        // Remaining entries are MaxEnterNum − nEnterNum, so 3 and 1 give the arguments 2, 3 and
        // the first color code. Only a remainder of exactly zero switches to the second code.
        m_Lbl_NeedTime_LeftCount.text = Global.GetLang(string.Format(TMLocalization.Get("STR_SHENGYUCISHU5084"),
            MaxEnterNum - nEnterNum, MaxEnterNum, (MaxEnterNum - nEnterNum != 0) ? "fff1d4" : "9e2d1e"));
        m_Lbl_TopRecord.text = Global.GetLang(string.Format(TMLocalization.Get("STR_ZUIGAOJIFEN5085"), strName, nTopScore));
        m_Lbl_MyRecord.text = "[677880]" + TMLocalization.Get("STR_WODEJIFEN") + "[-][fff1d4]"+ nSelfScore + "[-]";
    }
}
