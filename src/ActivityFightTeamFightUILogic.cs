/*
 * Runs the window for a team battle activity. Open asks FightTeamFightManager for page info, and
 * SetData stores that info, remaps its state using the sign-up and finish flags, and picks which
 * panels, enter button and info lines show. Update drives two timers. One re-renders the
 * remaining-time label from the stored info about once a second, and the other counts down the
 * push-reminder cooldown set by RefreshQQPushInfo. OnBtnEnterClick checks the map, level, stored
 * state and sign-up before asking to sign up (after a confirm box) or to enter. InitData runs
 * after the UI loads and picks the activity record whose time text SetData shows.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;
using Server.Data;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using System.Text;

using UnityEngine;


/// <summary>
/// The n_ constants are child object names looked up in InitializeComponent and
/// InitQQPushComponent. All are searched under m_ActivityPanel except n_BtnCloseHelp, which
/// GetTMButton gets with no panel argument.
/// </summary>
public class ActivityFightTeamFightUILogic : ActivityShowUIBaseLogic, ShareManager.IQQGroupPushable
{
    protected const string n_BtnCloseHelp = "BtnCloseHelp";
    protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";
    protected const string n_InfoLb1 = "InfoLb1";
    protected const string n_InfoLb2 = "InfoLb2";
    protected const string n_InfoLb3 = "InfoLb3";
    protected const string n_InfoLb4 = "InfoLb4";
    protected const string n_FightInfoObj = "FightInfoObj";
    protected const string n_TimeObj = "TimeObj";
    protected const string n_HintObj = "HintObj";

    protected TMButton m_BtnCloseHelp;
    protected UILabel m_ActivityLeftTimeLb;
    protected UILabel m_InfoLb1;
    protected UILabel m_InfoLb2;
    protected UILabel m_InfoLb3;
    protected UILabel m_InfoLb4;
    protected GameObject m_FightInfoObj;
    protected GameObject m_TimeObj;
    protected GameObject m_HintObj;

    protected StringBuilder m_StringBuilder = new StringBuilder();

    /// <summary>
    /// Seconds gathered since the last label refresh. It is only read while m_CountTime is true,
    /// which StartCount sets and Close clears.
    /// </summary>
    float m_TimeDelta = 0f;
    bool m_CountTime = false;
    /// <summary>
    /// Records returned by GetVoData for this activity type. Only the first one is used.
    /// </summary>
    protected ListView<ActivityAllVO> m_VODatas;
    /// <summary>
    /// Stays null when InitData finds no records. Then the level check in OnBtnEnterClick is
    /// skipped, and SetData fills the activity-time line with an empty string.
    /// </summary>
    protected ActivityAllVO m_CurVO;

    /// <summary>
    /// Latest page info given to SetData. While it is null, both UpdateOneSec and OnBtnEnterClick
    /// return without doing anything.
    /// </summary>
    KingOfBattlePageInfo m_Info;

    protected const string n_BtnQQPush = "BtnQQPush";
    protected const string n_CoolDownLb = "CoolDownLb";
    protected const string n_RemindTimesLb = "RemindTimesLb";
    protected const string n_CoolDownObj = "CoolDownObj";

    protected TMButton m_BtnQQPush;
    protected UILabel m_CoolDownLb;
    protected UILabel m_RemindTimesLb;
    protected GameObject m_CoolDownObj;

    /// <summary>
    /// Cooldown timer state for the reminder button. m_LastSendTime holds the default DateTime
    /// until RefreshQQPushInfo sets it.
    /// </summary>
    float m_QQPushTimeDelta = 0f;
    bool m_QQPushCountting = false;
    DateTime m_LastSendTime;

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ActivityFightTeamFightUI;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        base.Open();

        // The request is sent after the base window opens. Nothing state-dependent is shown until
        // SetData receives page info.
        FightTeamFightManager.RequestKingOfBattlePageInfo();
    }

    /// <summary>
    /// Hides the activity tip for this battle, then caches the labels and objects under
    /// m_ActivityPanel. The help close button only hides m_HelpPanel, and the reminder widgets are
    /// set up last.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);


        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.KingOfBattleCombat, false);

        m_BtnCloseHelp = GetTMButton(n_BtnCloseHelp);
        m_ActivityLeftTimeLb = GetLabel(n_ActivityLeftTimeLb, m_ActivityPanel);
        m_InfoLb1 = GetLabel(n_InfoLb1, m_ActivityPanel);
        m_InfoLb2 = GetLabel(n_InfoLb2, m_ActivityPanel);
        m_InfoLb3 = GetLabel(n_InfoLb3, m_ActivityPanel);
        m_InfoLb4 = GetLabel(n_InfoLb4, m_ActivityPanel);
        m_FightInfoObj = GetGameObject(n_FightInfoObj, m_ActivityPanel);
        m_TimeObj = GetGameObject(n_TimeObj, m_ActivityPanel);
        m_HintObj = GetGameObject(n_HintObj, m_ActivityPanel);

        m_BtnCloseHelp.MouseLeftButtonUp = (GameObject e) =>
        {
            m_HelpPanel.gameObject.SetActive(false);
        };

        InitQQPushComponent();
    }

    /// <summary>
    /// Changes layout only. Six named sprites under MapObj in the help panel get width 140. Find
    /// returns null for a missing child, so renaming any of these prefab objects makes this method
    /// throw.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
       
        m_HelpPanel.transform.Find("MapObj").Find("Sprite").GetComponent<UISprite>().width = 140;
        m_HelpPanel.transform.Find("MapObj").Find("Sprite (3)").GetComponent<UISprite>().width = 140;
        m_HelpPanel.transform.Find("MapObj").Find("Sprite chuansong").GetComponent<UISprite>().width = 140;
        m_HelpPanel.transform.Find("MapObj").Find("Sprite chuansong (1)").GetComponent<UISprite>().width = 140;
        m_HelpPanel.transform.Find("MapObj").Find("Sprite caiji").GetComponent<UISprite>().width = 140;
        m_HelpPanel.transform.Find("MapObj").Find("Sprite caiji (1)").GetComponent<UISprite>().width = 140;
		
		// Moves the enter button to a fixed local position, turns off pixel snapping and widens
		// its target sprite to 190.
		m_BtnEnter.transform.localPosition = new Vector3(270f, -270, -300);
        m_BtnEnter.pixelSnap = false;
        m_BtnEnter.target.width = 190;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        // InitData runs after the base load handling. It sets m_CurVO, which SetData later reads
        // for the activity-time line.
        InitData();
    }

    /// <summary>
    /// Resets the gathered time so the next timed tick comes a full second later. With
    /// updateImmediately true, which is the default, the label is also refreshed at once.
    /// </summary>
    void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0f;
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
            m_TimeDelta += deltaTime;
            // Strictly greater than one second. One second is subtracted instead of zeroing, so
            // the leftover fraction carries over: a total of 1.03 refreshes the label and keeps
            // 0.03. At most one refresh happens per frame, so a 2.5 s frame refreshes now and
            // again on the next frame.
            if (m_TimeDelta > 1.0f)
            {
                UpdateOneSec();
                --m_TimeDelta;
            }
        }

        // The reminder cooldown timer runs every frame whatever m_CountTime is, gated only by its
        // own flag.
        UpdateQQPush(deltaTime);
    }

    public override void Close()
    {
        // Stops the countdown so a closed window no longer writes to its time label.
        m_CountTime = false;
        m_TimeDelta = 0f;

        base.Close();
    }

    #region event handlers
    /// <summary>
    /// Formats m_Info.overTime with the text for the current state. Nothing here changes overTime,
    /// so each tick shows the value from the latest SetData.
    /// </summary>
    void UpdateOneSec()
    {
        if (m_Info == null)
            return;

        KingOfBattleGameStates state = (KingOfBattleGameStates)m_Info.states;
        switch (state)
        {
            // In STATE_ERROR, and in the later states while the team is not signed up, the label
            // keeps whatever text it last had.
            case KingOfBattleGameStates.STATE_ERROR:
                break;
            case KingOfBattleGameStates.STAT_NOT_ENTER_START:
                this.m_ActivityLeftTimeLb.text = string.Format(TMLocalization.Get("STR_BAOMINGSHENGYU5229"), UIHelper.FormatSecs(m_Info.overTime));
                break;
            case KingOfBattleGameStates.STAT_WATING_START:
                if (m_Info.FightTeamIsSignUp)
                    this.m_ActivityLeftTimeLb.text =string.Format(TMLocalization.Get("STR_PIPEISHENGYU5230"), UIHelper.FormatSecs(m_Info.overTime));
                break;
            case KingOfBattleGameStates.STATE_START:
                if (m_Info.FightTeamIsSignUp)
                    this.m_ActivityLeftTimeLb.text = string.Format(TMLocalization.Get("STR_KAIQISHENGYU5231"), UIHelper.FormatSecs(m_Info.overTime));
                break;
            case KingOfBattleGameStates.STATE_FINISH:
                if (m_Info.FightTeamIsSignUp)
                    this.m_ActivityLeftTimeLb.text = string.Format(TMLocalization.Get("STR_JIESHUSHENGYU5232"), UIHelper.FormatSecs(m_Info.overTime));
                break;
            default:
                break;
        }
    }

    protected override void OnBtnEnterClick(GameObject go)
    {
        // Checks run in order: the cross-server map hint, then the minimum level from m_CurVO,
        // then the stored page info. Each failing check returns before any request is sent.
        if (Global.isKuaFuMap(-1, true))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        // Skipped when m_CurVO is null, so a missing activity record lets any level through to the
        // state checks.
        if (m_CurVO != null && Global.Data.roleData.Level < m_CurVO.MinLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_XUYAODADAOJINRU5233"));
            return;
        }

        if (m_Info == null)
            return;

        // Switches on the raw server state, not the remapped state SetData uses for display.
        KingOfBattleGameStates state = (KingOfBattleGameStates)m_Info.states;
        switch (state)
        {
            case KingOfBattleGameStates.STATE_ERROR:
                {
                    return;
                }
            // Signing up needs a faction above zero and BHZhiWu equal to 1. The cost comes from
            // the role's ZhanMengLevel, and the join request is sent only from the confirm box
            // callback.
            case KingOfBattleGameStates.STAT_NOT_ENTER_START:
                {
                    if (!m_Info.FightTeamIsSignUp)
                    {
                        if (Global.Data.roleData.Faction <= 0)
                        {
                            Super.HintMainText(TMLocalization.Get("STR_QINGXIANJIARUZHANMENG5234"));
                            return;
                        }
                        if (Global.Data.roleData.BHZhiWu != 1)
                        {
                            Super.HintMainText(TMLocalization.Get("STR_ZHIYOUMENGZHUCAIKE5235"));
                            return;
                        }
                        int nCost = FightTeamFightManager.GetSignUpCostJiJin(Global.Data.roleData.ZhanMengLevel);
                        string currencytag = string.Empty;
                        ISymbolParamParser parser;
                        // If no currency symbol parser is registered, currencytag stays empty and
                        // the message is formatted without the icon text.
                        if (SymbolPaserManager.Inst.TryGetSymbolParser(SymbolFlag.Currency, out parser))
                        {
                            currencytag = parser.Encode(125, 1);
                        }
                        DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_SHIFOUHUAFEIBAOMING5236"), currencytag, nCost), (GameObject e) =>
                        {
                            FightTeamFightManager.RequestJoinKingOfBattle();
                        });
                    }
                    else
                    {
                        Super.HintMainText(TMLocalization.Get("STR_YIBAOMINGQINGNAIXIN5237"));
                    }
                }
                break;
            // While waiting, a signed-up team only gets a hint, and a team that is not signed up
            // gets no response.
            case KingOfBattleGameStates.STAT_WATING_START:
                if (m_Info.FightTeamIsSignUp)
                {
                    Super.HintMainText(TMLocalization.Get("STR_PIPEIZHONGQINGNAIXIN5238"));
                }
                break;
            // Both STATE_START and STATE_FINISH send the enter request for a signed-up team.
            // SetData hides the button in the finish case when isFinish is set, so normally no
            // click arrives then.
            case KingOfBattleGameStates.STATE_START:
                if (m_Info.FightTeamIsSignUp)
                {
                    FightTeamFightManager.RequestEnterKingOfBattle();
                }
                break;
            case KingOfBattleGameStates.STATE_FINISH:
                if (m_Info.FightTeamIsSignUp)
                {
                    FightTeamFightManager.RequestEnterKingOfBattle();
                }
                break;
            default:
                break;
        }
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        // Runs the base close handling first, then Close, which stops the countdown and closes the
        // window.
        base.OnBtnCloseClick(go);

        Close();
    }
    #endregion

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_FIGHTTEAMFIGHT_PATH;
    }

    private void InitData()
    {
        // When no record is found, the method returns early. The base info is not set, the hint
        // button is not activated, and m_CurVO stays null.
        m_VODatas = GetVoData(ActivityTeamType.ZhanMengZhanChang);
        if (m_VODatas == null || m_VODatas.Count <= 0)
            return;
        m_CurVO = m_VODatas[0];
        this.SetBaseInfo(m_CurVO);
        this.m_BtnHint.gameObject.SetActive(true);
    }

    /// <summary>
    /// The info is stored before the null check, so passing null clears m_Info. The countdown is
    /// not restarted, and later ticks and clicks return early.
    /// </summary>
    public void SetData(KingOfBattlePageInfo info)
    {
        this.m_Info = info;
        if (info == null)
            return;

        // Hidden on every call. Only the no-opponent branches of the start and finish states show
        // it again.
        m_HintObj.SetActive(false);
        KingOfBattleGameStates curState = (KingOfBattleGameStates)info.states;
        // Remaps the state for display only. An error state for a team that is not signed up is
        // shown as waiting, so it gets the two schedule lines and no time or button.
        if (curState == KingOfBattleGameStates.STATE_ERROR &&
            !info.FightTeamIsSignUp)
        {
            curState = KingOfBattleGameStates.STAT_WATING_START;
        }

        // A finished battle that the team signed up for and that has isFinish set is shown as the
        // error layout, which is the result panel with the enter button hidden.
        if (curState == KingOfBattleGameStates.STATE_FINISH &&
            info.FightTeamIsSignUp &&
            info.isFinish)
        {
            curState = KingOfBattleGameStates.STATE_ERROR;
        }

        // Keys 0 to 4 are info line slots handed to SetInfoData. Dictionary.Add throws on a
        // repeated key, so each branch adds each key at most once.
        Dictionary<int, string> info_Dict = new Dictionary<int, string>();

        switch (curState)
        {
            // The result layout shows the fight info block and hides the time block and the enter
            // button.
            case KingOfBattleGameStates.STATE_ERROR:
                this.m_FightInfoObj.SetActive(true);
                this.m_TimeObj.SetActive(false);
                m_BtnEnter.gameObject.SetActive(false);

                info_Dict.Add(0, string.Format(TMLocalization.Get("STR_BAOMINGSHIJIAN5239"),
                    TMLocalization.Get("STR_MEIZHOUYIDIAN5240"),
                    TMLocalization.Get("STR_ZHOUWUDIAN5241")));
                // m_CurVO is set only when InitData found activity data; without it the activity
                // time is left empty.
                info_Dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO != null ? m_CurVO.HuoDongTime : string.Empty));

                string resultStr = string.Empty;
                // An empty opponent name means a bye round. The opponent lines then show
                // placeholders, and a separate set of result strings is used.
                if (string.IsNullOrEmpty(info.OtherTeamName))
                {
                    info_Dict.Add(2, string.Format(TMLocalization.Get("STR_DIFANGZHANMENG5242"), TMLocalization.Get("STR_LUNKONG5243")));
                    info_Dict.Add(3, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGDENGJI5244"), TMLocalization.Get("STR_Common_None")));
                    info_Dict.Add(4, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGLIANSHENG5245"), TMLocalization.Get("STR_Common_None")));

                   
                    // Result 1, 0 and 2 each choose a string. Any other value leaves resultStr
                    // empty, so the result line is formatted with nothing in it.
                    if (info.Result == 1)
                    {
                        resultStr = TMLocalization.Get("STR_SHENGLILUNKONG5246");
                    }
                    else if (info.Result == 0)
                    {
                        resultStr = TMLocalization.Get("STR_SHIBAILUNKONG5247");
                    }
                    else if (info.Result == 2)
                    {
                        resultStr = TMLocalization.Get("STR_PINGJULUNKONG5248");
                    }
                }
                else
                {
                    info_Dict.Add(2, string.Format(TMLocalization.Get("STR_DIFANGZHANMENG5242"), info.OtherTeamName));
                    info_Dict.Add(3, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGDENGJI5244"), info.OtherTeamLevel));
                    info_Dict.Add(4, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGLIANSHENG5245"), info.OtherTeamContinuWinSize));
                    if (info.Result == 1)
                    {
                        resultStr = TMLocalization.Get("STR_SHENGLI5249");
                    }
                    else if (info.Result == 0)
                    {
                        resultStr = TMLocalization.Get("STR_SHIBAI659");
                    }
                    else if (info.Result == 2)
                    {
                        resultStr = TMLocalization.Get("STR_PINGJU5250");
                    }
                }

         
                // These four labels are only written in this layout. Other states hide
                // m_FightInfoObj without clearing them.
                m_InfoLb1.text = string.Format(TMLocalization.Get("STR_WOFANGZHANDOUJIEGUO5251"), resultStr);
                m_InfoLb2.text = string.Format(TMLocalization.Get("STR_WOFANGLIANSHENGCHANGCI5252"), info.TeamContinuWinSize);
                m_InfoLb3.text = string.Format(TMLocalization.Get("STR_GERENZHANCHANGJIFEN5253"), info.ThisPlayerJiFen);
                m_InfoLb4.text = string.Format(TMLocalization.Get("STR_GERENZHANCHANGPAIMING5254"), info.ThisPlayerRand);
                break;
            // In the sign-up phase the time block and button are shown. A signed-up team sees the
            // button disabled with its signed-up text, and other teams see it enabled.
            case KingOfBattleGameStates.STAT_NOT_ENTER_START:
                {
                    this.m_FightInfoObj.SetActive(false);
                    this.m_TimeObj.SetActive(true);
                    m_BtnEnter.gameObject.SetActive(true);
                    if (info.FightTeamIsSignUp)
                    {
                        this.m_BtnEnter.Text = TMLocalization.Get("STR_YIBAOMING5255");
                        this.m_BtnEnter.isEnabled = false;
                    }
                    else
                    {
                        this.m_BtnEnter.Text = TMLocalization.Get("STR_LIJIBAOMING5256");
                        this.m_BtnEnter.isEnabled = true;
                    }

                    info_Dict.Add(0, string.Format(TMLocalization.Get("STR_BAOMINGSHIJIAN5239"),
                        TMLocalization.Get("STR_MEIZHOUYIDIAN5240"),
                        TMLocalization.Get("STR_ZHOUWUDIAN5241")));
                    info_Dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO != null ? m_CurVO.HuoDongTime : string.Empty)); 

                    break;
                }
            case KingOfBattleGameStates.STAT_WATING_START:
                {
                    this.m_FightInfoObj.SetActive(false);
                    if (info.FightTeamIsSignUp)
                    {
                        m_TimeObj.SetActive(true);
                        m_BtnEnter.gameObject.SetActive(true);
                        m_BtnEnter.Text = TMLocalization.Get("STR_ACTIVITY_ENTER");

                        info_Dict.Add(0, string.Format(TMLocalization.Get("STR_BAOMINGSHIJIAN5239"),
                        TMLocalization.Get("STR_MEIZHOUYIDIAN5240"),
                        TMLocalization.Get("STR_ZHOUWUDIAN5241")));
                        info_Dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO != null ? m_CurVO.HuoDongTime : string.Empty));

                        info_Dict.Add(2, string.Format(TMLocalization.Get("STR_DIFANGZHANMENG5242"), TMLocalization.Get("STR_PIPEIZHONG5257")));
                        info_Dict.Add(3, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGDENGJI5244"), TMLocalization.Get("STR_PIPEIZHONG5257")));
                        info_Dict.Add(4, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGLIANSHENG5245"), TMLocalization.Get("STR_PIPEIZHONG5257")));                    
                    }
                    else
                    {
                        info_Dict.Add(0, string.Format(TMLocalization.Get("STR_BAOMINGSHIJIAN5239"),
                            TMLocalization.Get("STR_MEIZHOUYIDIAN5240"),
                            TMLocalization.Get("STR_ZHOUWUDIAN5241")));
                        info_Dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO != null ? m_CurVO.HuoDongTime : string.Empty)); 

                        m_TimeObj.SetActive(false);
                        m_BtnEnter.gameObject.SetActive(false);
                    }
                    break;
                }
            // For a signed-up team, an empty opponent name fills the bye placeholders, hides the
            // enter button and shows the hint object. Otherwise the opponent's name, level and win
            // streak are listed.
            case KingOfBattleGameStates.STATE_START:
                {
                    this.m_FightInfoObj.SetActive(false);
                    if (info.FightTeamIsSignUp)
                    {
                        m_TimeObj.SetActive(true);
                        m_BtnEnter.gameObject.SetActive(true);
                        m_BtnEnter.Text = TMLocalization.Get("STR_ACTIVITY_ENTER");

                        info_Dict.Add(0, string.Format(TMLocalization.Get("STR_BAOMINGSHIJIAN5239"),
                        TMLocalization.Get("STR_MEIZHOUYIDIAN5240"),
                        TMLocalization.Get("STR_ZHOUWUDIAN5241")));
                        info_Dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO != null ? m_CurVO.HuoDongTime : string.Empty));

                        if (string.IsNullOrEmpty(info.OtherTeamName))
                        {
                            info_Dict.Add(2, string.Format(TMLocalization.Get("STR_DIFANGZHANMENG5242"), TMLocalization.Get("STR_LUNKONG5243")));
                            info_Dict.Add(3, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGDENGJI5244"), TMLocalization.Get("STR_Common_None")));
                            info_Dict.Add(4, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGLIANSHENG5245"), TMLocalization.Get("STR_Common_None")));

                            this.m_BtnEnter.gameObject.SetActive(false);
                            m_HintObj.SetActive(true);
                        }
                        else
                        {
                            info_Dict.Add(2, string.Format(TMLocalization.Get("STR_DIFANGZHANMENG5242"), info.OtherTeamName));
                            info_Dict.Add(3, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGDENGJI5244"), info.OtherTeamLevel));
                            info_Dict.Add(4, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGLIANSHENG5245"), info.OtherTeamContinuWinSize));
                        }
                    }
                    else
                    {
                        info_Dict.Add(0, string.Format(TMLocalization.Get("STR_BAOMINGSHIJIAN5239"),
                               TMLocalization.Get("STR_MEIZHOUYIDIAN5240"),
                               TMLocalization.Get("STR_ZHOUWUDIAN5241")));
                        info_Dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO != null ? m_CurVO.HuoDongTime : string.Empty)); 

                        m_TimeObj.SetActive(false);
                        m_BtnEnter.gameObject.SetActive(false);
                    }
                    break;
                }
            // Layout matches STATE_START for a not-yet-finished signed-up team. The isFinish case
            // was already remapped to STATE_ERROR above.
            case KingOfBattleGameStates.STATE_FINISH:
                {
                    this.m_FightInfoObj.SetActive(false);
                    if (info.FightTeamIsSignUp)
                    {
                        if (info.isFinish)
                        {
                        }
                        else
                        {
                            m_TimeObj.SetActive(true);
                            m_BtnEnter.gameObject.SetActive(true);
                            m_BtnEnter.Text = TMLocalization.Get("STR_ACTIVITY_ENTER");
                            info_Dict.Add(0, string.Format(TMLocalization.Get("STR_BAOMINGSHIJIAN5239"),
                            TMLocalization.Get("STR_MEIZHOUYIDIAN5240"),
                            TMLocalization.Get("STR_ZHOUWUDIAN5241")));
                            info_Dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO != null ? m_CurVO.HuoDongTime : string.Empty));

                            if (string.IsNullOrEmpty(info.OtherTeamName))
                            {
                                info_Dict.Add(2, string.Format(TMLocalization.Get("STR_DIFANGZHANMENG5242"), TMLocalization.Get("STR_LUNKONG5243")));
                                info_Dict.Add(3, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGDENGJI5244"), TMLocalization.Get("STR_Common_None")));
                                info_Dict.Add(4, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGLIANSHENG5245"), TMLocalization.Get("STR_Common_None")));

                                m_BtnEnter.gameObject.SetActive(false);
                                m_HintObj.SetActive(true);
                            }
                            else
                            {
                                info_Dict.Add(2, string.Format(TMLocalization.Get("STR_DIFANGZHANMENG5242"), info.OtherTeamName));
                                info_Dict.Add(3, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGDENGJI5244"), info.OtherTeamLevel));
                                info_Dict.Add(4, string.Format(TMLocalization.Get("STR_DIFANGZHANMENGLIANSHENG5245"), info.OtherTeamContinuWinSize));
                            }
                        }
                    }
                    else
                    {
                        info_Dict.Add(0, string.Format(TMLocalization.Get("STR_BAOMINGSHIJIAN5239"),
                            TMLocalization.Get("STR_MEIZHOUYIDIAN5240"),
                            TMLocalization.Get("STR_ZHOUWUDIAN5241")));
                        info_Dict.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO != null ? m_CurVO.HuoDongTime : string.Empty)); 

                        m_TimeObj.SetActive(false);
                        m_BtnEnter.gameObject.SetActive(false);
                    }
                    break;
                }
            default:
                break;
        }

        // SetInfoData receives only the keys the chosen branch added. The default branch passes an
        // empty dictionary.
        SetInfoData(info_Dict);

        // Restarts the countdown and renders the time label at once from the new info.
        StartCount();
    }

    #region QQPush

    /// <summary>
    /// Caches the reminder widgets. The click sends the push request, but the cooldown display
    /// changes only when RefreshQQPushInfo is called.
    /// </summary>
    void InitQQPushComponent()
    {
        m_BtnQQPush = GetTMButton(n_BtnQQPush, m_ActivityPanel);
        m_CoolDownLb = GetLabel(n_CoolDownLb, m_ActivityPanel);
        m_RemindTimesLb = GetLabel(n_RemindTimesLb, m_ActivityPanel);
        m_CoolDownObj = GetGameObject(n_CoolDownObj, m_ActivityPanel);

        m_BtnQQPush.MouseLeftButtonUp = (GameObject e) =>
        {
            ShareManager.RequestSendQQPush(ShareManager.QQPushFunction.KingOfBattle);
        };

        // 设置提醒Panel是否开启，是否激活
        var go = m_BtnQQPush.transform.parent.gameObject;
        // The parent of the button is the whole reminder panel. The reminder info request is sent
        // only when the feature is open, and otherwise the panel is hidden.
        if (ShareManager.IsQQGroupPushOpen)
        {
            ShareManager.RequestQQPushInfo(ShareManager.QQPushFunction.KingOfBattle);
            go.SetActive(true);
        }
        else
        {
            go.SetActive(false);
        }
    }

    void UpdateQQPush(float deltaTime)
    {
        if (m_QQPushCountting)
        {
            m_QQPushTimeDelta += deltaTime;
            // Unlike the main timer, this uses at-least-one-second and resets to zero, dropping
            // the leftover fraction. A frame that brings the total to 1.4 s loses 0.4 s.
            if (m_QQPushTimeDelta >= 1f)
            {
                m_QQPushTimeDelta = 0;
                UpdateQQPushCoolDown();
            }
        }
    }

    void UpdateQQPushCoolDown()
    {
        TimeSpan ts;
        if (CheckQQPushCountDown(out ts))
        {
            // Remaining seconds are the interval minus elapsed seconds, truncated toward zero. If
            // the interval were 60, an elapsed 12.7 s would give 47.3, shown as 47.
            m_CoolDownLb.text = UIHelper.FormatSecs((long)(ShareManager.SEND_QQGROUPMSG_INTERVAL - (float)ts.TotalSeconds));
        }
        else
        {
            // Once the interval has passed, the countdown object is hidden and the per-second
            // updates stop until ShowQQPushCount runs again.
            HideQQPushCount();
        }
    }

    /// <summary>
    /// Returns true while elapsed seconds are at or below the interval, and ts is always filled for
    /// the caller. A last send time later than the corrected clock gives a negative elapsed time,
    /// which also counts as cooling down.
    /// </summary>
    bool CheckQQPushCountDown(out TimeSpan ts)
    {
        ts = Global.GetCorrectDateTime() - m_LastSendTime;
        if (ts.TotalSeconds > ShareManager.SEND_QQGROUPMSG_INTERVAL)
            return false;
        return true;
    }

    void ShowQQPushCount(bool updateImmediately = true)
    {
        // The object is activated first. The immediate update hides it again in the same call if
        // the cooldown has already ended.
        this.m_QQPushCountting = true;
        this.m_CoolDownObj.SetActive(true);
        if (updateImmediately)
        {
            UpdateQQPushCoolDown();
        }
    }

    void HideQQPushCount()
    {
        this.m_QQPushCountting = false;
        this.m_CoolDownObj.SetActive(false);
    }

    /// <summary>
    /// Stores the last send time and restarts the cooldown display. The label shows max minus
    /// remindTimes, then max: with max 3 and remindTimes 1 it is formatted with 2 and 3.
    /// </summary>
    public void RefreshQQPushInfo(int remindTimes, DateTime lastSendTime)
    {
        m_LastSendTime = lastSendTime;
        ShowQQPushCount();
        int max = ShareManager.GetQQGRoupPushMaxTimes(ShareManager.QQPushFunction.KingOfBattle);
        m_RemindTimesLb.text = string.Format(TMLocalization.Get("STR_SHIYONG242"), max - remindTimes, max);
    }
    #endregion
}
