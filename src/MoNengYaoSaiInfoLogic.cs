/*
 * Drives an in-battle information panel: it binds named child widgets once the UI has loaded,
 * keeps a fight state through the CurrentState property, and refreshes two countdowns every frame.
 * Open resets the state, loads the UI and asks the game for the remaining time. HandleLastTime
 * turns that time into an absolute deadline, which Update compares with the corrected local clock
 * to redraw the title and fire timed hints. UpdataState stores StartTicks/EndTicks, which TimeDown
 * turns into the stage countdown once TimerEnabled is set. Ranking and own-damage calls write into
 * the three Infos rows and the labels. Close runs Reset, which clears the state and stops the
 * panel's coroutines.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;

public class MoNengYaoSaiInfoLogic : TMUIBase
{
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
    /// <summary>
    /// The lookup uses this exact string, trailing space included, so it must match the widget name
    /// character for character.
    /// </summary>
    private const string jiFenStatic = "jiFenStatic ";
    private const string title = "title";
    private const string MyInfo = "MyInfo";
    private const string Info1 = "Info1";
    private const string Info2 = "Info2";
    private const string Info3 = "Info3";
    private const string Battle = "Battle";
    private const string old = "old";
    private const string New = "New";
    #region Define var
    
    TMButton m_Btn_Leave;
    TMButton m_Btn_Hide;
    UILabel m_Lbl_Info1;
    UILabel m_Lbl_Info2;
    UILabel m_Lbl_Info3;
    UILabel m_Lbl_Info4;
    UILabel m_LblTimeTic;
    UILabel m_LblState;
    UILabel m_Lbl_ThirdInfo1;
    UILabel m_Lbl_ThirdInfo2;
    UILabel m_Lbl_ThirdInfo3;
    GameObject m_TimePanel;
    GameObject m_InfoPanel;
    GameObject m_TweenPositon;
    UILabel m_title;
    
    TweenPosition PanelTween;
    TweenPosition ButtonTween;
    CoinExpTip m_CoinExpTip;
    UILabel m_jiFenStatic;
    GameObject m_MyInfo;
    /// <summary>
    /// Rows 0..2 of the ranking display, filled in GetComponent. Each row is expected to have
    /// UILabels as children 0–2 (rank, name, value) and a ShowNetImage as child 3 (head icon).
    /// </summary>
    GameObject[] Infos;
    GameObject m_Info1;
    GameObject m_Info2;
    GameObject m_Info3;
    GameObject m_Battle;

    GameObject m_old;
    GameObject m_New;

    /// <summary>
    /// Set by the CurrentState setter for any non-NULL state; only Reset turns it off again.
    /// TimeDown does nothing while it is false.
    /// </summary>
    public bool TimerEnabled = false;
    /// <summary>
    /// Both are in the milliseconds of Global.GetCorrectLocalTime and are written by UpdataState.
    /// EndTicks minus StartTicks is the stage length.
    /// </summary>
    public long StartTicks = 0;
    public long EndTicks = 0;    
    /// <summary>
    /// Absolute deadline in milliseconds (now + remaining), written by HandleLastTime and read by
    /// Update every frame.
    /// </summary>
    long StartLastTime = 0;
    /// <summary>
    /// Whole seconds left in the current stage. UpdataState sets it and TickTic counts it down once
    /// per second.
    /// </summary>
    int CurrentTimes = 0;

    /// <summary>
    /// Remaining time in whole seconds, counted down by TickTic. Update reads StartLastTime
    /// instead.
    /// </summary>
    public long lastTime = 0;
    #endregion



    #region New AngelTemple state base lifecyle
    private AngelTempleStatus m_CurrentState;
    
    /// <summary>
    /// 当前天使神殿的状态
    /// </summary>
    AngelTempleStatus CurrentState
    {
        get
        {
            return m_CurrentState;
        }

        // Label writes are skipped while m_LblState is still null, as on the first Open before the
        // UI has been bound. The state value itself is stored regardless.
        set
        {
           
            m_CurrentState = value;
            if (m_LblState != null)
            {
                switch (value)
                {
                    // The NULL state wipes the top-three, own-rank and state labels. BEGIN and END
                    // share the same state text.
                    case AngelTempleStatus.FIGHT_STATUS_NULL:
                        m_Lbl_ThirdInfo1.text = string.Empty;
                        m_Lbl_ThirdInfo2.text = string.Empty;
                        m_Lbl_ThirdInfo3.text = string.Empty;

                        m_Lbl_Info3.text = string.Empty;
                        m_Lbl_Info4.text = string.Empty;
                        m_LblState.text = string.Empty;
                        break;
                    case AngelTempleStatus.FIGHT_STATUS_PREPARE:
                        m_LblState.text = TMLocalization.Get("STR_RUCHANGSHIJIAN4997");
                        break;
                    case AngelTempleStatus.FIGHT_STATUS_BEGIN:
                        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN4998");
                        break;
                    case AngelTempleStatus.FIGHT_STATUS_END:
                        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN4998");
                        break;
                    default:
                        break;
                }
            }

            // Setting NULL does not switch TimerEnabled off, which is why Reset clears it
            // explicitly after assigning NULL.
            if( m_CurrentState != AngelTempleStatus.FIGHT_STATUS_NULL )
            {
                TimerEnabled = true;
            }
        }
    }
#endregion
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    /// <summary>
    /// 打开天使神殿面板
    /// </summary>
    public override void Open()
    {
        // Reopening an open window closes it first, so Reset runs and stops old coroutines before
        // the new load.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        // Runs before the UI load, so the state is reset even though its labels may not exist yet.
        LoadStaticInfo();
        LoadUIByPath(UIConst.UI_ACTIVITY_EMOINFO_PATH);

        OpenForm();

        GameInstance.Game.SendRequestMoNengTime();
    }


    /// <summary>
    /// Runs after InitializeComponent has bound the widgets, which RefreshStaticUI depends on.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticUI();
    }

    public override void Close()
    {
        // Reset runs before base.Close, while aTmUIPanel is still available, so its coroutines can
        // be stopped.
        Reset();
        
        base.Close();
    }

    /// <summary>
    /// When the load fails, the window closes and no widget is bound; the later methods that touch
    /// the labels assume this step succeeded.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        GetComponent();
    }

    void LoadStaticInfo()
    {
        CurrentState = AngelTempleStatus.FIGHT_STATUS_NULL;
        CurrentTimes = 0;
    }

    void GetComponent()
    {
        m_old = GetGameObject(old);
        m_New = GetGameObject(New);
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

        m_TimePanel = GetGameObject(TimePanel);
        m_InfoPanel = GetGameObject(InfoPanel);
        m_TweenPositon = GetGameObject(TweenPositon);
        m_title = GetLabel(title);
        
        PanelTween = m_TweenPositon.GetComponent<TweenPosition>();
        ButtonTween = m_Btn_Hide.GetComponent<TweenPosition>();


        // The tip object is fetched and hidden at once, so it starts out invisible.
        m_CoinExpTip = GetGameObject(CoinExpTip).GetComponent<CoinExpTip>();
        m_CoinExpTip.gameObject.SetActive(false);

        m_jiFenStatic = GetLabel(jiFenStatic);
        m_MyInfo = GetGameObject(MyInfo);
        m_Info1 = GetGameObject(Info1);
        m_Info2 = GetGameObject(Info2);
        m_Info3 = GetGameObject(Info3);
        // The array order fixes each row's rank position: Info1 is rank 1, Info3 is rank 3.
        Infos = new GameObject[3];
        Infos[0] = m_Info1;
        Infos[1] = m_Info2;
        Infos[2] = m_Info3;
        m_Battle = GetGameObject(Battle);
        m_old.SetActive(false);
        m_New.SetActive(true);
        // Before FIGHT_STATUS_END (the enum is compared by order), leaving needs confirmation in a
        // message box. From END onward the same script call and Close run directly.
        m_Btn_Leave.MouseLeftButtonUp = (GameObject s) =>
        {
            if (CurrentState < AngelTempleStatus.FIGHT_STATUS_END)
            {
                DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"),
                      delegate(GameObject sv)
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
        }; 

        // Uses the panel's x position to decide its current side. Above -10 it counts as shown, so
        // both tweens play forward to slide it away and the arrow sprite flips; otherwise both
        // play in reverse and the flip is removed.
        m_Btn_Hide.MouseLeftButtonUp = (GameObject s) =>
        {
            if (PanelTween.transform.localPosition.x > -10)
            {
                PanelTween.PlayForward();
                ButtonTween.PlayForward();
                m_Btn_Hide.target.flip = UIBasicSprite.Flip.Horizontally;
            }
            else
            {
                PanelTween.PlayReverse();
                ButtonTween.PlayReverse();
                m_Btn_Hide.target.flip = UIBasicSprite.Flip.Nothing;
            }
        };
    }

    /// <summary>
    /// isDead is cleared so that Update draws the title and hints again on the next open.
    /// </summary>
    void Reset()
    {
        isDead = false;
        CurrentState = AngelTempleStatus.FIGHT_STATUS_NULL;
        CurrentTimes = 0;
        TimerEnabled = false;
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
    }

    void RefreshStaticUI()
    {
        m_Lbl_Info1.text = string.Empty;
        m_Lbl_Info2.text = string.Empty;
        m_jiFenStatic.text = TMLocalization.Get("STR_SHANGHAI125");
        m_TimePanel.SetActive(true);
        m_InfoPanel.SetActive(true);
        // Fixed position for the title label at every load.
        m_title.transform.localPosition = new Vector3(-9f, 168f, 0f);
        // Starts the coroutine under a named key, so the panel can track and stop it (Reset calls
        // StopAllCoroutines).
        StartCoroutine(HideBattle(), "MoNengYaoSaiInfoLogic.HideBattle");
    }



    /// <summary>
    /// Shows the Battle object for three seconds after each UI load, then hides it.
    /// </summary>
    System.Collections.IEnumerator HideBattle()
    {
        m_Battle.SetActive(true);
        yield return new WaitForSeconds(3f);
        m_Battle.SetActive(false);
    }


    #region 魔能爆发倒计时
    bool isDead = false;
    /// <summary>
    /// Starts at -1, so the first second seen always counts as new and can fire its hint.
    /// </summary>
    long lastHintSecond = -1;
    /// <summary>
    /// While dead, Update neither redraws the title nor fires hints. Passing false requests the
    /// remaining time again, so the deadline is refreshed.
    /// </summary>
    public void SetDead(bool isDead = false)
    {
        this.isDead = isDead;
        if (!isDead)
        {
            GameInstance.Game.SendRequestMoNengTime();
        }
    }

    /// <summary>
    /// Runs every frame. Warnings fire when the whole-second remainder equals a threshold, once on
    /// the first frame of that second.
    /// </summary>
    public override void Update(float deltaTime)
    {
        // The stage countdown runs every frame, even while isDead is set or the deadline has
        // passed.
        TimeDown();
        long currentTicks = Global.GetCorrectLocalTime();
        // Milliseconds until the deadline set by HandleLastTime. Zero or negative means it has
        // passed, and nothing below runs.
        long seconds = StartLastTime - currentTicks;
        if(!this.isDead && seconds > 0)
        {
            seconds = seconds / 1000;
            m_title.text = TMLocalization.Get("STR_WODEHUODONGSHIJIAN5091") + UIHelper.FormatSecs1(seconds, ":");  
            // A second already handled on an earlier frame maps to 0, and 0 has no case. Example:
            // 240,700 ms left gives 240 and one hint; the next frames still give 240, map to 0 and
            // stay silent.
            long hintSecond = seconds == lastHintSecond ? 0 : seconds;
            lastHintSecond = seconds;
            switch (hintSecond)
            {
                case 240:
                    // 还有4分钟的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5092"),3);
                    break;
                case 180:
                    // 还有3分钟的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5093"),3);
                    break;
                case 120:
                    // 还有2分钟的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5094"),3);
                    break;
                case 60:
                    // 还有1分钟的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5095"),3);
                    break;
                case 30:
                    // 还有30秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5096"),3);
                    break;
                case 10:
                    // 还有10秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5097"),3);
                    break;
                case 5:
                    // 还有5秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5098"),1);
                    break;
                case 4:
                    // 还有4秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5099"),1);
                    break;
                case 3:
                    // 还有3秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5100"),1);
                    break;
                case 2:
                    // 还有2秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5101"),1);
                    break;
                case 1:
                    // 还有1秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5102"),1);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Holds a hint text together with its delay.
    /// </summary>
    public class DelayInfoMoNgeng
    {
        public string tipStr;
        public int delayTime;//这条通知要延迟的时间
        public DelayInfoMoNgeng() { }
    }
    #endregion

    /// <summary>
    /// Example: EndTicks 90,500 ms ahead gives 90 s, so FormatSecsMS is used; 3,600 s or more uses
    /// FormatSecs2.
    /// </summary>
    void TimeDown()
    {
        if (TimerEnabled)
        {
            long currentTicks = Global.GetCorrectLocalTime();
            if (currentTicks < EndTicks)
            {
                long seconds = (EndTicks - currentTicks) / 1000;
                string time_str;
                if (seconds < 3600)
                {
                    time_str = UIHelper.FormatSecsMS(seconds, "00:00");
                }
                else
                {
                    time_str = UIHelper.FormatSecs2(seconds, "01:00:00");
                }
                
                m_LblTimeTic.text = time_str;
            }
            else
            {
                // Once the end has passed, the label is set only when EndTicks exceeds StartTicks.
                // With the initial zeros it is left untouched.
                if (EndTicks > StartTicks)
                {
                    m_LblTimeTic.text = "00:00";
                }
            }
        }
    }

    /// <summary>
    /// Runs once per second until stopped. It counts down CurrentTimes and lastTime and redraws
    /// their labels. The switch checks lastTime on every pass, so each threshold fires on the pass
    /// where the decrement reaches it; a value of 0 or below fires nothing.
    /// </summary>
    IEnumerator TickTic()
    {
        while (true)
        {
            if (CurrentTimes > 0)
            {
                CurrentTimes--;
                m_LblTimeTic.text = UIHelper.FormatSecs1(CurrentTimes, ":");             
            }
            if (lastTime > 0)
            {
                lastTime--;
                m_title.text = TMLocalization.Get("STR_WODEHUODONGSHIJIAN5091") + UIHelper.FormatSecs1(lastTime, ":");  
            }

            switch (lastTime)
            {
                case 240:
                    // 还有4分钟的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5092"),3);
                    break;
                case 180:
                    // 还有3分钟的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5093"),3);
                    break;
                case 120:
                    // 还有2分钟的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5094"),3);
                    break;
                case 60:
                    // 还有1分钟的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5095"),3);
                    break;
                case 30:
                    // 还有30秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5096"),3);
                    break;
                case 10:
                    // 还有10秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5097"),3);
                    break;
                case 5:
                    // 还有5秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5098"),1);
                    break;
                case 4:
                    // 还有4秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5099"),1);
                    break;
                case 3:
                    // 还有3秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5100"),1);
                    break;
                case 2:
                    // 还有2秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5101"),1);
                    break;
                case 1:
                    // 还有1秒的时候提示
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_WODEHUODONGSHIJIAN5102"),1);
                    break;
                default:
                    break;
            }
            yield return new WaitForSeconds(1f);
        }

    }

    /// <summary>
    /// 更新状态的逻辑
    /// </summary>
    /// <param name="state"></param>
    public void UpdataState( AngelTempleStatus state, int time )
    {
        // The setter also enables the timer for any non-NULL state.
        CurrentState = state;
        StartTicks = Global.GetCorrectLocalTime();
        // time is in seconds. Example: time 60 puts EndTicks 60,000 ms after the current clock
        // reading.
        EndTicks = Global.GetCorrectLocalTime() + (time * 1000);        
        CurrentTimes = time;
        // The label is written at once, so it does not wait for the next frame's TimeDown.
        m_LblTimeTic.text = UIHelper.FormatSecs1(CurrentTimes, ":");
    }


    /// <summary>
    /// 更新协议: 当前其他玩家与前三名玩家的信息
    /// </summary>
    /// <param name="rankDataList"></param>
    public void UpdateOtherFightInfo(List<ArenaBattleRankData2> rankDataList)
    {
        // 如果为空; 则赋空值
        if (rankDataList == null || rankDataList.Count <= 0)
        {
            // Null or empty input clears the texts of children 0–2 but leaves the icon child as it
            // was. The state branches below still run.
            for (int k = 0; k < 3; k++)
            {
                Infos[k].transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                Infos[k].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
                Infos[k].transform.GetChild(2).GetComponent<UILabel>().text = string.Empty;
            }
        }



        // Rows are filled only from FIGHT_STATUS_BEGIN onward (compared by enum order); earlier
        // states clear them.
        if (CurrentState >= AngelTempleStatus.FIGHT_STATUS_BEGIN)
        {
            for (int k = 0; k < 3; k++)
            {
                if (rankDataList != null && rankDataList.Count > k)
                {
                    // A row with an empty name is blanked, icon hidden, and skipped.
                    if (string.IsNullOrEmpty(rankDataList[k].RoleName))
                    {
                        Infos[k].transform.GetChild(3).gameObject.SetActive(false);
                        Infos[k].transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                        Infos[k].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
                        Infos[k].transform.GetChild(2).GetComponent<UILabel>().text = string.Empty;
                        continue;
                    }

                    string name = string.Empty;
                    // A name with exactly one '.' shows only the part after it: "a.Bob" becomes
                    // "Bob". Any other shape is shown whole. The player's own name gets the same
                    // treatment, so the two can be compared.
                    string[] strNames = rankDataList[k].RoleName.Split('.');
                    if (strNames.Length == 2)
                    {
                        name = strNames[1];
                    }
                    else
                    {
                        name = rankDataList[k].RoleName;
                    }

                    string MyName = string.Empty;
                    string[] myNames = Global.Data.roleData.RoleName.Split('.');
                    if (myNames.Length == 2)
                    {
                        MyName = myNames[1];
                    }
                    else
                    {
                        MyName = Global.Data.roleData.RoleName;
                    }

                    if (name.Equals(MyName))
                    {
                        // The player's own row uses the green colour tag. The value is Damage
                        // scaled by 100: 0.25 is shown as "25%".
                        Infos[k].transform.GetChild(0).GetComponent<UILabel>().text = "[3eb431]" + rankDataList[k].Rank + "[-]";
                        Infos[k].transform.GetChild(1).GetComponent<UILabel>().text = "[3eb431]" + name + "[-]";
                        Infos[k].transform.GetChild(2).GetComponent<UILabel>().text = "[3eb431]" + (rankDataList[k].Damage * 100) + "%[-]";      
                        Infos[k].transform.GetChild(3).gameObject.SetActive(true);
                        // The head icon comes from the occupation mapped through
                        // CalcOriginalOccupationID.
                        Infos[k].transform.GetChild(3).GetComponent<ShowNetImage>().URL = PathUtils.GetOccupationHeadIcon((int)Global.CalcOriginalOccupationID(rankDataList[k].Occupation));
                    }
                    else
                    {
                        Infos[k].transform.GetChild(0).GetComponent<UILabel>().text = "[fff1d4]" + (!string.IsNullOrEmpty(rankDataList[k].RoleName) ? (rankDataList[k].Rank + string.Empty) : "-") + "[-]";
                        Infos[k].transform.GetChild(1).GetComponent<UILabel>().text = "[fff1d4]" + (!string.IsNullOrEmpty(rankDataList[k].RoleName) ? name : "-") + "[-]";
                        Infos[k].transform.GetChild(2).GetComponent<UILabel>().text = "[fff1d4]" + (!string.IsNullOrEmpty(rankDataList[k].RoleName) ? (rankDataList[k].Damage * 100) + "%" : "-") + "[-]";
                        Infos[k].transform.GetChild(3).GetComponent<ShowNetImage>().URL = PathUtils.GetOccupationHeadIcon((int)Global.CalcOriginalOccupationID(rankDataList[k].Occupation));
                        Infos[k].transform.GetChild(3).gameObject.SetActive(!string.IsNullOrEmpty(rankDataList[k].RoleName));
                    }
                }
                else
                {
                    // A position with no entry in the list is blanked and its icon hidden.
                    Infos[k].transform.GetChild(3).gameObject.SetActive(false);
                    Infos[k].transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                    Infos[k].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
                    Infos[k].transform.GetChild(2).GetComponent<UILabel>().text = string.Empty;
                }
            }
        }
        else
        {
            for (int k = 0; k < 3; k++)
            {
                Infos[k].transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                Infos[k].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
                Infos[k].transform.GetChild(2).GetComponent<UILabel>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Fills the side labels and the three rows from explicit names and scores when the state is
    /// BEGIN or later. A side label whose name is empty keeps its previous text. Example:
    /// FirstScore 0.125 shows "12.5%" on the side label, but the row shows the unscaled "0.125".
    /// </summary>
    public void UpdataOtherFightInfo(string FirstName, double FirstScore, string SecondName, double SecondScore, string ThirdName, double ThirdScore)
    {
        // 实时显示前三名
        if (CurrentState >= AngelTempleStatus.FIGHT_STATUS_BEGIN)
        {
            if (!string.IsNullOrEmpty(FirstName))
            {
                m_Lbl_ThirdInfo1.text = "[677880]1、" + FirstName + " " + (FirstScore * 100).ToString() + "%[-]";
            }
            if (!string.IsNullOrEmpty(SecondName))
            {
                m_Lbl_ThirdInfo2.text = "[677880]2、" + SecondName + " " + (SecondScore * 100).ToString() + "%[-]";
            }
            if (!string.IsNullOrEmpty(ThirdName))
            {
                m_Lbl_ThirdInfo3.text = "[677880]3、" + ThirdName + " " + (ThirdScore * 100).ToString() + "%[-]";
            }

            Infos[0].transform.GetChild(0).GetComponent<UILabel>().text = "1";
            // An empty name writes the fallback text instead of the name. Rank numbers are written
            // regardless.
            Infos[0].transform.GetChild(1).GetComponent<UILabel>().text = !string.IsNullOrEmpty(FirstName) ? FirstName : "-";
            Infos[0].transform.GetChild(2).GetComponent<UILabel>().text = !string.IsNullOrEmpty(FirstName) ? (FirstScore + string.Empty) : "[-]";

            Infos[1].transform.GetChild(0).GetComponent<UILabel>().text = "2";
            Infos[1].transform.GetChild(1).GetComponent<UILabel>().text = !string.IsNullOrEmpty(SecondName) ? SecondName : "[-]";
            Infos[1].transform.GetChild(2).GetComponent<UILabel>().text = !string.IsNullOrEmpty(SecondName) ? (SecondScore + string.Empty) : "[-]";

            Infos[2].transform.GetChild(0).GetComponent<UILabel>().text = "3";
            Infos[2].transform.GetChild(1).GetComponent<UILabel>().text = !string.IsNullOrEmpty(ThirdName) ? ThirdName : "[-]";
            Infos[2].transform.GetChild(2).GetComponent<UILabel>().text = !string.IsNullOrEmpty(ThirdName) ? (ThirdScore + string.Empty) : "[-]";
        }
        else
        {
            for (int k = 0; k < 3; k++)
            {
                Infos[k].transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                Infos[k].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
                Infos[k].transform.GetChild(2).GetComponent<UILabel>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 更新自己对战信息
    /// </summary>
    /// <param name="MyName"></param>
    /// <param name="KillValue"></param>
    /// <param name="rank"></param>
    public void UpdataOwnFightInfo( string MyName, float KillValue, int rank )
    {
        
        // A rank of zero or below shows a separate localized string instead of a number.
        m_Lbl_Info3.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_WODEPAIMING140") + (rank <= 0 ? TMLocalization.Get("STR_RANK_WEISHANGBANG") : rank.ToString());
        m_Lbl_Info4.text = UIConst.Color_Str_Normal + TMLocalization.Get("STR_WODESHANGHAI5103") + KillValue;

        // Scaled by 100 with one decimal: 0.1234 becomes 12.34, formatted as "12.3".
        string killV = (KillValue * 100).ToString("f1");
        m_MyInfo.transform.GetChild(0).GetComponent<UILabel>().text = TMLocalization.Get("STR_WODESHANGHAI5104") + killV + "%[-]";
    }

    /// <summary>
    /// lastTime arrives in milliseconds. Example: 300,000 stores 300 s for TickTic and a deadline
    /// 300,000 ms after now for Update, and redraws the title at once.
    /// </summary>
    public void HandleLastTime(long lastTime)
    {
        long time = lastTime/1000;
        this.lastTime = time;
        this.StartLastTime = lastTime + Global.GetCorrectLocalTime();
        m_title.text = TMLocalization.Get("STR_WODEHUODONGSHIJIAN5091") + UIHelper.FormatSecs1(time, ":");
    }
}
