/*
 * Drives the in-battle HUD for an instanced activity: a countdown, wave and kill lines, three rank
 * rows, a slide-out info panel, a boss banner, a coin/exp tip, and the reward settlement panel.
 * Open loads the layout, InitializeComponent binds widgets by child name and wires the buttons,
 * and OnUILoadFinish asks the server for the rank list in the Demon scene. Outside callers push
 * state through SceneInit, UpdateScore, HandleRankData, RefreshExpUI and ShowPickUpPanel. Update
 * drains queued exp values and, about every half second, recomputes the remaining time from the
 * absolute deadline in CurrentTimes. Close resets the per-session fields so the next open starts
 * clean.
 */
using AldaRix.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

public class EMoFightingInfoLogic : TMUIBase
{
    /// <summary>
    /// Demon is the default, so OnUILoadFinish requests the rank list unless a caller assigns
    /// another scene first.
    /// </summary>
    private SceneUIClasses m_SceneCode = SceneUIClasses.Demon;
    public SceneUIClasses SceneCode
    {
        get
        {
            return m_SceneCode;
        }
        // The setter first shows the old layout and hides the new one, and only the Demon branch
        // swaps them back. Other values leave the panels as they were. It calls SetActive on bound
        // widgets, so it can only be assigned after InitializeComponent has run.
        set
        {
            m_SceneCode = value;
            m_old.SetActive(true);
            m_New.SetActive(false);
            if (value == SceneUIClasses.Demon)
            {
                m_old.SetActive(false);
                m_New.SetActive(true);
                m_TimePanel.SetActive(true);
                m_InfoPanel.SetActive(true);
                m_CoinExpTip.gameObject.SetActive(false);
            }
            else if (value == SceneUIClasses.GuZhanChang)
            {
                m_TimePanel.SetActive(true);
                m_InfoPanel.SetActive(true);
                m_CoinExpTip.gameObject.SetActive(true);
            }
            else if (value == SceneUIClasses.Normal)
            {
                m_TimePanel.SetActive(true);
                m_InfoPanel.SetActive(false);
                m_CoinExpTip.gameObject.SetActive(false);
            }
        }
    }

    #region 静态字段
    /// <summary>
    /// These strings are child object names looked up by GetTMButton, GetLabel and GetGameObject
    /// when the layout loads.
    /// </summary>
    private const string Btn_Leave = "Btn_Leave";
    private const string Btn_Hide = "Btn_Hide";

    private const string Lbl_Info1 = "Lbl_Info1";
    private const string Lbl_Info2 = "Lbl_Info2";
    private const string Lbl_Info3 = "Lbl_Info3";
    private const string Lbl_Info4 = "Lbl_Info4";
    private const string LblTimeTic = "LblTimeTic";
    private const string LblState = "LblState";

    private const string Lbl_ThirdInfo1 = "Lbl_ThirdInfo1";
    private const string Lbl_ThirdInfo2 = "Lbl_ThirdInfo2";
    private const string Lbl_ThirdInfo3 = "Lbl_ThirdInfo3";

    private const string TimePanel = "TimePanel";
    private const string InfoPanel = "InfoPanel";
    private const string TweenPositon = "TweenPositon";
    private const string CoinExpTip = "CoinExpTip";

    private const string PickupLabel = "PickupLabel";
    private const string PickupPanel = "PickupPanel";
    private const string BossComing = "BossComing";

    private const string title = "title";
    private const string MyInfo = "MyInfo";
    private const string jiFenStatic = "jiFenStatic ";
    private const string Info1 = "Info1";
    private const string Info2 = "Info2";
    private const string info3 = "Info3";

    private const string old = "old";
    private const string New = "New";
    private const string ExpValue = "ExpValue";
    #endregion

    #region UI字段
    private TMButton m_Btn_Leave;
    private TMButton m_Btn_Hide;
    private UILabel m_Lbl_Info1;
    private UILabel m_Lbl_Info2;
    private UILabel m_Lbl_Info3;
    private UILabel m_Lbl_Info4;
    private UILabel m_LblTimeTic;
    private UILabel m_LblState;

    private UILabel m_Lbl_ThirdInfo1;
    private UILabel m_Lbl_ThirdInfo2;
    private UILabel m_Lbl_ThirdInfo3;
    private UILabel m_ExpValue;

    private GameObject m_TimePanel;
    public GameObject m_InfoPanel;
    private GameObject m_TweenPositon;
    private CoinExpTip m_CoinExpTip;

    private UILabel m_PickupLabel;
    private GameObject m_PickupPanel;
    private GameObject m_BossComing;

    private UILabel m_title;
    private GameObject m_MyInfo;
    /// <summary>
    /// Holds the three rank rows in display order. RefreshRank reads each row's children by index:
    /// 0 is the rank, 1 the name, 2 the score and 3 the head icon.
    /// </summary>
    private GameObject[] Infos;
    private GameObject m_Info1;
    private GameObject m_Info2;
    private GameObject m_Info3;
    private UILabel m_jiFenStatic;
    private GameObject m_old;
    private GameObject m_New;
    public CoinExpTip Tip
    {
        get
        {
            return m_CoinExpTip;
        }
    }
    #endregion

    private TweenPosition PanelTween;
    private TweenPosition ButtonTween;

    /// <summary>
    /// Absolute deadline in whole seconds of corrected local time, so it does not need to tick
    /// down. For example, 90 seconds left at a clock of 1,000,000 s stores 1,000,090.
    /// </summary>
    private long CurrentTimes = 0;
    private int EndTimes = 0;
    /// <summary>
    /// Phase code from SceneInit. 2 is the entry period, while 3 and 4 show the leave-time label.
    /// The leave button asks for confirmation while this is below 4.
    /// </summary>
    private int CurrentState = 0;
    /// <summary>
    /// Last remaining-wave count for which a wave hint was shown, so each wave hint appears once
    /// per change.
    /// </summary>
    private int curleftNum = 0;
    private List<ArenaBattleRankData> allEmoList;
    /// <summary>
    /// Limits the boss banner to one showing per load. InitializeComponent resets it; Close does
    /// not.
    /// </summary>
    private bool hasShowBossComing = false;
    private bool showStartCount = false;
    /// <summary>
    /// Running exp total. RefreshExpUI appends each new total to expList.
    /// </summary>
    private long curExp = 0;
    public  bool isStartPlay = false;
    private bool isShowPickPanel = false;
    float pickTime = 0;
    ActivityJieSuanData curFuBenTongGuanData;

    /// <summary>
    /// Accumulates deltaTime so the timer block in Update runs about every 0.5 seconds instead of
    /// every frame.
    /// </summary>
    float tmpNum;
    /// <summary>
    /// Makes sure the time-up hint in Update fires only once per session.
    /// </summary>
    bool isShowLeavel = false;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_EMoFightingInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    /// <summary>
    /// An already open window is closed first, so reopening runs the full reset in Close before the
    /// layout loads again.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ACTIVITY_EMOINFO_PATH);
        OpenForm();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        //只有在魔王神殿才请求数据
        if (SceneCode == SceneUIClasses.Demon)
        {
            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_DAIMON_RANKLIST, Global.Data.roleData.RoleID.ToString());
        }
    }
    /// <summary>
    /// Clears the timer, phase, exp queue and hint flags, stops the panel's coroutines and hides
    /// the boss banner, so no callbacks or stale deadlines carry into the next opening.
    /// </summary>
    public override void Close()
    {
        isShowLeavel = false;
        isStartPlay = false;
        showStartCount = false;
        startJieSuanTime = 0;
        curleftNum = 0;
        expList.Clear();
        curExp = 0;
        CurrentTimes = 0;
        CurrentState = 0;
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        ShowBossComing(false);
        base.Close();
    }

    /// <summary>
    /// A failed load closes the window. The leave button confirms in Demon or GuZhanChang before
    /// phase 4, and otherwise exits at once; other scenes ignore it. The hide button treats the
    /// panel as shown while its x is above -10, slides it out and flips the arrow, or reverses
    /// that. If the task box is open, it gets a callback that slides this panel along with it. The
    /// last step queries activity info.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {

        if (!bSuccess)
        {
            Close();
            return;
        }

        m_Btn_Leave = GetTMButton(Btn_Leave);
        m_Btn_Hide = GetTMButton(Btn_Hide);
        m_Lbl_Info1 = GetLabel(Lbl_Info1);
        m_Lbl_Info2 = GetLabel(Lbl_Info2);
        m_Lbl_Info3 = GetLabel(Lbl_Info3);
        m_Lbl_Info4 = GetLabel(Lbl_Info4);
        m_LblTimeTic = GetLabel(LblTimeTic);
        m_LblState = GetLabel(LblState);
        m_Lbl_ThirdInfo1 = GetLabel(Lbl_ThirdInfo1);
        m_Lbl_ThirdInfo2 = GetLabel(Lbl_ThirdInfo2);
        m_Lbl_ThirdInfo3 = GetLabel(Lbl_ThirdInfo3);
        m_ExpValue = GetLabel(ExpValue);
        m_TimePanel = GetGameObject(TimePanel);
        m_InfoPanel = GetGameObject(InfoPanel);
        m_TweenPositon = GetGameObject(TweenPositon);
        m_CoinExpTip = GetGameObject(CoinExpTip).GetComponent<CoinExpTip>();
        PanelTween = m_TweenPositon.GetComponent<TweenPosition>();
        ButtonTween = m_Btn_Hide.GetComponent<TweenPosition>();
        m_PickupLabel = GetLabel(PickupLabel);
        m_PickupPanel = GetGameObject(PickupPanel);
        m_BossComing = GetGameObject(BossComing);
        m_title = GetLabel(title);
        m_MyInfo = GetGameObject(MyInfo);
        m_Info1 = GetGameObject(Info1);
        m_Info2 = GetGameObject(Info2);
        m_Info3 = GetGameObject(info3);
        Infos = new GameObject[3];
        Infos[0] = m_Info1;
        Infos[1] = m_Info2;
        Infos[2] = m_Info3;

        m_jiFenStatic = GetLabel(jiFenStatic);

        m_old = GetGameObject(old);
        m_New = GetGameObject(New);
        m_Btn_Leave.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (SceneCode == SceneUIClasses.Demon || SceneCode == SceneUIClasses.GuZhanChang)
            {
                if (CurrentState < 4)
                {
                    DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"), (sv) =>
                    {
                        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                        Close();
                    });
                }
                else
                {
                    GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                    Close();
                }
            }
            else if (SceneCode == SceneUIClasses.Normal)
            {
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                Close();
            }
        };

        hasShowBossComing = false;
        m_LblState.text = string.Empty;
        m_Lbl_Info3.text = string.Empty;
        CurrentTimes = 0;
        CurrentState = 0;

        m_jiFenStatic.text = TMLocalization.Get("STR_JIFEN1058");

        m_Btn_Hide.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (PanelTween.transform.localPosition.x > -10)
            {
                PanelTween.PlayForward();
                ButtonTween.PlayForward();
                m_Btn_Hide.target.flip = UIBasicSprite.Flip.Horizontally;
            } else
            {
                PanelTween.PlayReverse();
                ButtonTween.PlayReverse();
                m_Btn_Hide.target.flip = UIBasicSprite.Flip.Nothing;
            }
        };
        TaskBoxMiniUILogic box = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskBox) as TaskBoxMiniUILogic;
        if (box != null && box.isOpen())
        {
            box.fuBenDelegate = () =>
            {
                if (PanelTween == null) { return; }
                Debug.Log("dddddddddddddddddddddddddddddddd  " + Global.GetMapSceneUIClass(-1));
                if (!box.isOpenPanel && PanelTween.transform.localPosition.x > -10)
                {
                    PanelTween.PlayForward();
                }
                else
                {
                    PanelTween.PlayReverse();
                }
            };
        }

        GameInstance.Game.QueryActivitySomeInfo(2);
    }

    /// <summary>
    /// Sets the phase label from the type code, then turns the relative seconds into an absolute
    /// deadline for Update.
    /// </summary>
    public void SceneInit(int type, int leftSecs)
    {
        CurrentState = type;
        if (type == 2)
        {
            m_LblState.text = TMLocalization.Get("STR_RUCHANGSHIJIAN4997");
        }
        else if (type == 3)
        {
            m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN4998");
            m_Lbl_Info3.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_JIFEN1058") + "[-]";
        }
        else if (type == 4)
        {
            m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN4998");
        }
        // With leftSecs 30 and a corrected clock of 2,000,000 ms, the deadline is 30 + 2,000 =
        // 2,030 s. Update then shows 2,030 minus the current seconds.
        CurrentTimes = leftSecs + Global.GetCorrectLocalTime() / 1000;
        m_LblTimeTic.text = UIHelper.FormatSecs1(leftSecs, ":");
    }

    /// <summary>
    /// In phase 2 only the title and the score placeholder change. In other phases this fills the
    /// wave, kill, score and title labels and may show progress hints.
    /// </summary>
    public void UpdateScore(int leftNum, int killedCount, int NeedKill, int Score)
    {
        if (CurrentState != 2)
        {
            int left = NeedKill - killedCount;
            // Hints fire only at 10, 5, 3, 2 or 1 kills left. For example, NeedKill 20 with 15
            // killed gives 5. The call passes 3 for the ten-left case and 1 otherwise.
            if (left == 1 || left == 2 || left == 3 || left == 5 || left == 10)
            {
                SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_BENBOSHENGYU5061") + left + TMLocalization.Get("STR_ZHIGUAI5062"), left == 10 ? 3 : 1);
            }

            m_Lbl_Info1.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_SHENGYULUNSHU5063") + "[-]" + UIConst.Color_Str_Yellow + leftNum + "[-]";
            m_Lbl_Info2.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_BENLUNJIBAIGUAIWU275") + "[-]" + UIConst.Color_Str_Yellow + killedCount + "/" + NeedKill + "[-]";
            // The level-matched DemonVO text is a '|'-separated list of wave messages. With 5
            // entries and leftNum 3, index is 2 and list[1] is shown, once per new leftNum.
            string text = GetDataString() == null ? string.Empty : GetDataString().Text;
            if (!string.IsNullOrEmpty(text))
            {
                string[] list = text.Split('|');
                int index = list.Length - leftNum;
                if (index > 0 && index < text.Length && leftNum != curleftNum)
                {
                    curleftNum = leftNum;
                    SystemHelpPart.ShowHintTextNoTarget(true, list[index - 1], 3);
                }
            }
            // A negative score leaves both score labels unchanged.
            if (Score >= 0)
            {
                m_Lbl_Info4.text = UIConst.Color_Str_Yellow + Score + "[-]";
            }
            // The current wave is the total minus the remaining waves. For example, 5 total with 3
            // left reads "2/5", followed by the kill count.
            m_title.text = TMLocalization.Get("STR_DI628") + (GetTotalBoCi() - leftNum) + "/" + GetTotalBoCi() + TMLocalization.Get("STR_BO5065") + killedCount + "/" + NeedKill + ")";
            if (Score >= 0)
            {
                m_MyInfo.transform.GetChild(0).GetComponent<UILabel>().text = TMLocalization.Get("STR_WODEJIFEN5066") + Score + "[-]";
            }
        }
        else
        {
            m_title.text = TMLocalization.Get("STR_DI5067") + GetTotalBoCi() + TMLocalization.Get("STR_BO5065") + killedCount + "/" + NeedKill + ")";
            m_MyInfo.transform.GetChild(0).GetComponent<UILabel>().text = TMLocalization.Get("STR_WODEJIFEN5068");
        }
    }

    /// <summary>
    /// Used while waiting: shows the player count and blanks the other three info lines.
    /// </summary>
    public void ShowWaitingSateInfo(int count)
    {
        m_Lbl_Info1.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_DANGQIANRENSHU5069") + "[-]" + UIConst.Color_Str_Yellow + count + "[-]";
        m_Lbl_Info2.text = string.Empty;
        m_Lbl_Info3.text = string.Empty;
        m_Lbl_Info4.text = string.Empty;
    }

    public void DisplayEndInfo(int selfScore)
    {

    }

    public class EMORankData
    {
        public int rankLevel;
        public string roleName;
        public int jiFen;
    }

    /// <summary>
    /// Keeps the list reference and redraws the rows at once. Later changes to the same list show
    /// only on the next RefreshRank.
    /// </summary>
    public void HandleRankData(List<ArenaBattleRankData> emoList)
    {
        allEmoList = emoList;
        RefreshRank();
    }

    /// <summary>
    /// Only in phase 2: fills every row with dash placeholders, hides the icon and shifts the name
    /// label to a fixed offset.
    /// </summary>
    private void RefreshStaticInfo()
    {
        if (CurrentState == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                Infos[i].transform.GetChild(3).gameObject.SetActive(false);
                Infos[i].transform.GetChild(0).GetComponent<UILabel>().text = "[fff1d4]-[-]";
                Infos[i].transform.GetChild(1).GetComponent<UILabel>().text = "[fff1d4]-[-]";
                Infos[i].transform.GetChild(1).localPosition = new Vector3(-7, 0);
                Infos[i].transform.GetChild(2).GetComponent<UILabel>().text = "[fff1d4]-[-]";
            }
        }
    }

    /// <summary>
    /// Fills up to three rows from the list's first three entries and blanks rows with no entry. A
    /// name split by '.' into exactly two parts keeps the second part, so "s1.Ann" becomes "Ann",
    /// while "a.b.c" stays whole. The own-player check compares the stripped names, and a match is
    /// coloured green.
    /// </summary>
    private void RefreshRank()
    {
        for (int i = 0; i < 3; i++ )
        {
            if (allEmoList != null && allEmoList.Count > 0 && allEmoList.Count > i)
            {
                string roleName = string.Empty;
                string[] xNameSplit = allEmoList[i].RoleName.Split('.');
                if (xNameSplit.Length == 2)
                {
                    roleName = xNameSplit[1];
                }
                else
                {
                    roleName = allEmoList[i].RoleName;
                }

                string didName = string.Empty;
                string[] didNameSplit = Global.Data.roleData.RoleName.Split('.');
                if (didNameSplit.Length == 2)
                {
                    didName = didNameSplit[1];
                }
                else
                {
                    didName = Global.Data.roleData.RoleName;
                }

                //判断是不是自己
                if (roleName.Equals(didName))
                {
                    Infos[i].transform.GetChild(0).GetComponent<UILabel>().text = "[3eb431]" + allEmoList[i].Rank + "[-]";
                    Infos[i].transform.GetChild(1).GetComponent<UILabel>().text = "[3eb431]" + roleName + "[-]";
                    Infos[i].transform.GetChild(2).GetComponent<UILabel>().text = "[3eb431]" + allEmoList[i].Score + "[-]";
                    Infos[i].transform.GetChild(3).gameObject.SetActive(true);
                    Infos[i].transform.GetChild(3).GetComponent<ShowNetImage>().URL = PathUtils.GetOccupationHeadIcon(Global.CalcOriginalOccupationID(allEmoList[i].Occupation));

                }
                else
                {
                    Infos[i].transform.GetChild(3).gameObject.SetActive(true);
                    Infos[i].transform.GetChild(0).GetComponent<UILabel>().text = "[fff1d4]" + allEmoList[i].Rank + "[-]";
                    Infos[i].transform.GetChild(1).GetComponent<UILabel>().text = "[fff1d4]" + roleName + "[-]";
                    Infos[i].transform.GetChild(2).GetComponent<UILabel>().text = "[fff1d4]" + allEmoList[i].Score + "[-]";
                    Infos[i].transform.GetChild(3).GetComponent<ShowNetImage>().URL = PathUtils.GetOccupationHeadIcon(Global.CalcOriginalOccupationID(allEmoList[i].Occupation));
                }
            }
            else
            {
                Infos[i].transform.GetChild(3).gameObject.SetActive(false);
                Infos[i].transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                Infos[i].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
                Infos[i].transform.GetChild(2).GetComponent<UILabel>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Show runs at most once while hasShowBossComing is set. It clears earlier finish callbacks so
    /// one hide callback remains, then replays the colour tween. Hide destroys the TweenColor, so
    /// later shows find no tween and only activate the banner.
    /// </summary>
    private void ShowBossComing(bool show = true)
    {
        if (show)
        {
            if (m_BossComing.activeSelf || hasShowBossComing)
            {
                return;
            }
            hasShowBossComing = true;
            m_BossComing.SetActive(true);
            TweenColor tc = m_BossComing.GetComponent<TweenColor>();
            if (tc != null && tc.enabled)
            {
                if ((null != tc.onFinished))
                {
                    tc.onFinished.Clear();
                }
                else
                {
                    tc.onFinished = new List<EventDelegate>();
                }
                tc.AddOnFinished(delegate()
                {
                    m_BossComing.SetActive(false);
                }); 
                tc.ResetMFactor();
                tc.PlayForward();
            }
        }
        else
        {
            if (!m_BossComing.activeSelf)
            {
                return;
            }
            TweenColor tc = m_BossComing.GetComponent<TweenColor>();

            if (null != tc && tc.enabled)
            {
                Destroy(tc);
                m_BossComing.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first DemonVO whose level range contains the player's level, with both bounds
    /// inclusive. It returns null when there is no data or no match.
    /// </summary>
    private DemonVO GetDataString()
    {
        ListView<DemonVO> xList = DemonVO.GetAllData();
        if (xList == null)
        {
            return null;
        }
        for (int i = 0; i < xList.Count; ++i)
        {
            DemonVO xDemonVO = xList[i];
            int minLevel = xDemonVO.MinLevel;
            int maxlevel = xDemonVO.MaxLevel;

            int roleLevel = Global.Data.roleData.Level;
            if (roleLevel <= maxlevel && roleLevel >= minLevel)
            {
                return xDemonVO;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the DemonVO whose ID equals the current map code and counts its '|'-separated monster
    /// IDs as waves. For example, "11|12|13" gives 3. It returns 0 when nothing matches.
    /// </summary>
    private int GetTotalBoCi()
    {
        ListView<DemonVO> xList = DemonVO.GetAllData();
        if (xList == null)
        {
            return 0;
        }
        for (int i = 0; i < xList.Count; ++i)
        {
            DemonVO xDemonVO = xList[i];
            if (Global.Data.roleData.MapCode == xDemonVO.ID)
            {
                string monsterID = xDemonVO.MonsterID;
                return monsterID.Split('|').Length;
            }
        }
        return 0;
    }

    /// <summary>
    /// The SceneCode setter turns the coin tip and info panel on for GuZhanChang. They are hidden
    /// again after Init and stay hidden until other code shows them.
    /// </summary>
    public void ShowShiLianZhiDiInfo()
    {
        SceneCode  = SceneUIClasses.GuZhanChang;
        GameInstance.Game.SendRequestShiLianZhiDiTime();
        m_CoinExpTip.Init(true);
        if (SceneCode == SceneUIClasses.GuZhanChang)
        {
            m_CoinExpTip.gameObject.SetActive(false);
            m_InfoPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the limit time of the first map from GetGuMuMapList, so that list must not be empty.
    /// The deadline is that limit plus the current seconds.
    /// </summary>
    public void RefreshTime()
    {
        List<int> mapCully = Global.GetGuMuMapList();
        CurrentTimes = Global.GetMapLimitTime(mapCully[0])+ Global.GetCorrectLocalTime() / 1000;
        m_LblState.text = TMLocalization.Get("STR_SHENGYUSHIJIAN2942");
    }

    public void RefreshExp(long exp)
    {
        m_CoinExpTip.SetNum(exp);       
    }

    /// <summary>
    /// Queue of running exp totals that Update applies one per frame. Gains of +100 and then +50
    /// queue 100 and 150. A non-positive gain still queues the unchanged total.
    /// </summary>
    List<long> expList = new List<long>();
    public void RefreshExpUI(long addExp)
    {
        if (addExp > 0)
        {
            curExp += addExp;
        }
        expList.Add(curExp);
    }

    /// <summary>
    /// Starts draining expList in Update. Update clears the flag again once the queue is empty, so
    /// later gains need another StartPlay.
    /// </summary>
    public void StartPlay()
    {
        isStartPlay = true;
    }


    /// <summary>
    /// Null data does nothing. Otherwise the settlement panel opens after a delay of 2 through
    /// UIHelper.DelayInvokeOnlyOnce.
    /// </summary>
    public void ShowPickUpPanel(ActivityJieSuanData fuBenTongGuanData)
    {
        if (fuBenTongGuanData != null)
        {
            UIHelper.DelayInvokeOnlyOnce(2, (object s, EventArgs e) =>
            {
                ShowCopyJieSuan(fuBenTongGuanData);
            });
        }     
    }

    /// <summary>
    /// The exp branch and the timer branch run independently each frame. The exp branch passes one
    /// queued total per frame to the coin tip.
    /// </summary>
    public override void Update(float deltaTime)
    {        
        if (isStartPlay && expList != null && expList.Count > 0)
        {
            long exp = expList[0];
            RefreshExp(exp);
            expList.RemoveAt(0);            
        }
        else
        {
            isStartPlay = false;
        }

        // While a settlement is open, the return skips resetting tmpNum. The countdown stays
        // frozen and is checked each frame until OnLeaveMap clears startJieSuanTime.
        if (tmpNum >= 0.5f)
        {
            if (startJieSuanTime > 0)
            {
                return;
            }
            // Whole seconds left. A deadline of 2,030 at a clock of 2,025,400 ms gives 2,030 -
            // 2,025 = 5.
            long tpSecs = CurrentTimes - Global.GetCorrectLocalTime() / 1000;
            if (tpSecs > 0)
            {
                m_LblTimeTic.text = UIHelper.FormatSecs1(tpSecs, ":");
                // In phase 2 the three-second countdown starts once. When it ends, the level's
                // start text is shown and auto-fight starts.
                if (tpSecs <= 3 && CurrentState == 2 && !showStartCount)
                {
                    showStartCount = true;
                    SystemHelpPart.Countdown((int)tpSecs, delegate
                    {
                        SystemHelpPart.ShowHintTextNoTarget(true, GetDataString() == null ? string.Empty : GetDataString().StartText, 3);
                        Global.Data.GameScene.StartAutoFight();
                    }, true);
                }
            }
            // The tpSecs <= 1 test also holds after the deadline has passed. The isShowLeavel flag
            // keeps the hint to one showing, and it is skipped while the settlement window is
            // open.
            if (tpSecs <= 1 && SceneCode == SceneUIClasses.Demon && !isShowLeavel && !isShowPickPanel  && CurrentState == 3)
            {                
                CopyJieSuanUILogic xLogicCs = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
                if (xLogicCs == null || !xLogicCs.isOpen())
                {
                    isShowLeavel = true;
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_SHIJIANYIDAOWEITONG5070"), 3);
                }                
            }
            tmpNum = 0;
        }
        else
        {
            tmpNum += deltaTime;
        }
    }

    /// <summary>
    /// Millisecond timestamp of when the settlement panel opened. 0 means none is pending, which
    /// lets Update's timer run.
    /// </summary>
    long startJieSuanTime = 0;
    /// <summary>
    /// Pushes the deadline later by the time spent on the settlement panel. Opening at 500,000 ms
    /// and leaving at 530,000 ms adds 30 s.
    /// </summary>
    public void OnLeaveMap()
    {
        if (startJieSuanTime > 0)
        {
            CurrentTimes += (Global.GetCorrectLocalTime() - startJieSuanTime) / 1000;
        }
        startJieSuanTime = 0;
    }

    /// <summary>
    /// Builds JieSuanData from the award params: param 1 non-zero means a win, param 2 is the exp
    /// and param 3 is the gold. Item rewards are parsed only on a win. After the panel is shown,
    /// the open time is recorded so Update freezes the countdown.
    /// </summary>
    private void ShowCopyJieSuan(ActivityJieSuanData fuBenTongGuanData)
    {
        if (fuBenTongGuanData != null)
        {
            //显示结算面板
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic);
            CopyJieSuanUILogic xLogicCs = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
            if (xLogicCs.isOpen())
            {
                JieSuanData data = new JieSuanData();
                data.IsWin = fuBenTongGuanData.IMyAwardParam1 != 0;
                data.JingYanRewardNum = System.Convert.ToInt32(fuBenTongGuanData.IMyAwardParam2);
                data.JinBiRewardNum = System.Convert.ToInt32(fuBenTongGuanData.IMyAwardParam3);

                DataStatistics.g_GetExp = data.JingYanRewardNum;
                DataStatistics.g_GetMoney = data.JinBiRewardNum;
                DataStatistics.g_GetMoney2 += data.JinBiRewardNum;
                // The DemonExp system parameter needs at least two comma-separated values: first
                // the double-reward cost, then the triple-reward cost.
                string[] user = ConfigSystemParam.GetSystemParamByName("DemonExp", true).Split(',');
                data.ShuangBeiXiaoHaoZuanShiNum = Global.SafeConvertToInt32(user[0]);
                data.SanBeiXiaoHaoZuanShiNum = Global.SafeConvertToInt32(user[1]);
                data.CenterBtnName = TMLocalization.Get("STR_LINGQUJIANGLI2395");
                data.ActivityData = fuBenTongGuanData;

                if (System.Convert.ToInt32(fuBenTongGuanData.IMyAwardParam1) != 0)
                {
                    data.ItemRewardList = UIHelper.ParseRewardGoodsList(fuBenTongGuanData.SMyAwardParam1);
                }

                // Index 2 or 3 needs enough currency for the double or triple cost. If it is
                // short, the guide window opens and nothing is claimed. Otherwise the player
                // confirms first. Lower indexes claim directly.
                data.OneBtnCallBack = delegate(int index)
                {
                    if (index > 1)
                    {
                        if (index == 2)
                        {
                            if (data.ShuangBeiXiaoHaoZuanShiNum > Global.Data.roleData.UserMoney)
                            {
                                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                                return;
                            }
                        }
                        else if (index == 3)
                        {
                            if (data.SanBeiXiaoHaoZuanShiNum > Global.Data.roleData.UserMoney)
                            {
                                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                                return;
                            }
                        }
                        DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOULINGQUDUOBEI5071"), delegate(GameObject g)
                        {
                            GameInstance.Game.SpriteGetDaimonSquareAwardCmd(index);
                        }, null, MsgBoxUILogic.MsgBoxBtnType.IsGetDouble, 40, index == 3 ? data.SanBeiXiaoHaoZuanShiNum : data.ShuangBeiXiaoHaoZuanShiNum, string.Empty, string.Empty);
                        return;
                    }

                    GameInstance.Game.SpriteGetDaimonSquareAwardCmd(index);
                };
                xLogicCs.ShowJieSuanPanelType4(data);
                //此时记录结算的时间
                startJieSuanTime = Global.GetCorrectLocalTime();
            }
        }
    }
}
