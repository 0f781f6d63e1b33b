/*
 * Shows an in-scene info panel for the Lost City activity: the title, the remaining monster and
 * boss counts, an overall countdown and a per-floor status line with its own countdown. Server
 * state arrives through InitLostCityData, which stores the state, reloads the two local countdowns
 * only when the state changes, refreshes the labels and starts the ticker. After that, Update
 * calls UpdateOneSec about once a second. Each call decrements both countdowns and rebuilds the
 * status text from the stored floor and state. The leave button either asks the server to enter
 * again or leaves the copy, depending on scene, floor and activity state.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using System;

public class LostCityInfoUILogic : TMUIBase
{
    protected const string n_Btn_Leave = "Btn_Leave";
    protected const string n_CloseButton = "CloseButton";
    protected const string n_LblTimeTic = "LblTimeTic";
    protected const string n_TitleDes = "TitleDes";
    protected const string n_TimeLb = "TimeLb";
    protected const string n_LeftMonsterLb = "LeftMonsterLb";
    protected const string n_StateLeftTime = "StateLeftTime";
    protected const string n_TittleLabel = "TittleLabel";
    protected const string n_TimePanel = "TimePanel";
    protected const string n_InfoPanel = "InfoPanel";
    protected const string n_Collider = "Collider";
    protected const string n_Time = "Time";
    protected const string n_bgInfor = "bgInfor";
    protected const string n_OpenAll = "OpenAll";
    protected const string n_TweenPositon = "TweenPositon";
    private const string n_LblState = "LblState";
    private const string n_LeftBossLb = "LeftBossLb";


    protected TMButton m_Btn_Leave;
    protected TMButton m_CloseButton;
    protected UILabel m_LblTimeTic;
    protected UILabel m_TitleDes;
    protected UILabel m_TimeLb;
    protected UILabel m_LeftMonsterLb;
    protected UILabel m_StateLeftTime;
    protected UILabel m_TittleLabel;
    protected GameObject m_TimePanel;
    protected GameObject m_InfoPanel;
    protected GameObject m_Collider;
    protected GameObject m_Time;
    protected GameObject m_bgInfor;
    protected GameObject m_OpenAll;
    protected TweenPosition m_TweenPositon;
    private UILabel m_LblState;
    private UILabel m_LeftBossLb;
    private UILabel m_State;

    private LostCityGameState mLostCityGameState;
    private long mLeftFightEndTime = -1;
    private long mRefreshTime;

    private bool m_CountTime;
    private float m_TimeDelta;

    private bool mShowCountDown;
    private bool bShowEnterWarning;



    /// <summary>
    /// An already open instance is closed first, so a second Open rebuilds the window from its
    /// layout.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = false;//false为不是全屏
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ACTIVITY_LOSTCITY_INFO_PATH);
        OpenForm();
    }


    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_LostCityInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The task box gets a delegate that shows or hides this info panel. The delegate does
        // nothing while the task box's team view is active, so the two panels are not toggled at
        // once.
        TaskBoxMiniUILogic taskUI = (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskBox))
            as TaskBoxMiniUILogic;
        if (taskUI != null && taskUI.isOpen())
        {
            taskUI.bSetVisible = true;
            taskUI.fuBenDelegate = delegate ()
            {
                if (m_InfoPanel && !taskUI.m_Team.activeSelf)
                {
                    SetInfoPanelVisible(!m_InfoPanel.activeSelf);
                }
            };
        }
    }


    /// <summary>
    /// Binds widgets by their names in the loaded layout, so each name constant must match an
    /// object there. m_State is the UILabel on the parent of the StateLeftTime label: the status
    /// text and its countdown are one nested pair.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_Btn_Leave = GetTMButton(n_Btn_Leave);
        m_CloseButton = GetTMButton(n_CloseButton);
        m_LblTimeTic = GetLabel(n_LblTimeTic);
        m_TitleDes = GetLabel(n_TitleDes);
        m_TimeLb = GetLabel(n_TimeLb);
        m_LeftMonsterLb = GetLabel(n_LeftMonsterLb);
        m_StateLeftTime = GetLabel(n_StateLeftTime);
        m_TittleLabel = GetLabel(n_TittleLabel);
        m_TimePanel = GetGameObject(n_TimePanel);
        m_InfoPanel = GetGameObject(n_InfoPanel);
        m_Collider = GetGameObject(n_Collider);
        m_Time = GetGameObject(n_Time);
        m_bgInfor = GetGameObject(n_bgInfor);
        m_OpenAll = GetGameObject(n_OpenAll);
        m_LblState = GetLabel(n_LblState);
        m_LeftBossLb = GetLabel(n_LeftBossLb);
        m_State = m_StateLeftTime.transform.parent.GetComponent<UILabel>();

        m_Btn_Leave.MouseLeftButtonUp = OnBtn_LeaveClick;
        m_CloseButton.MouseLeftButtonUp = OnCloseButtonClick;

    }

    /// <summary>
    /// Three cases: on the second floor in the LostCity1 scene, while the activity is at or before
    /// FightEnter, it sends an enter request with the role id instead of leaving; in the LostCity
    /// scene it leaves at once; anywhere else it leaves only after the player confirms a message
    /// box.
    /// </summary>
    private void OnBtn_LeaveClick(GameObject go)
    {
        AldaRix.GameFramework.Logic.SceneUIClasses sceneClass = AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass();

        if (mLostCityGameState != null
            && AldaRix.GameFramework.Logic.SceneUIClasses.LostCity1 == sceneClass
            && LostCityMapCopyCfgID.Second == mLostCityGameState.MapCopyFloorNum
            && LostCityActivityState.FightEnter >= mLostCityGameState.ActivityCurState
            )
        {
            SendMessage(TCPGameServerCmds.CMD_SPR_LOSTCITY_ENTER, AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID.ToString());
        }
        else if (sceneClass == AldaRix.GameFramework.Logic.SceneUIClasses.LostCity)
        {
            leaveFuben();
        }
        else
        {
            DalbeNo.MessageBox(TMLocalization.Get("STR_MISHIZHICHENGJINXING5311"), delegate (GameObject sv){
                leaveFuben();
            });
            
        }
    }


    /// <summary>
    /// Leaving runs a fixed NPC script on the game instance and then closes this window.
    /// </summary>
    private void leaveFuben()
    {
        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
        Close();
    }

    public void SetInfoPanelVisible(bool flag)
    {
        if (m_InfoPanel)
        {
            m_InfoPanel.SetActive(flag);
        }
    }

    private void OnCloseButtonClick(GameObject go)
    {
    }


    /// <summary>
    /// Both countdowns are reloaded from the server only on the first call or when the activity
    /// state, copy state or floor changes. Repeated updates with the same state therefore keep the
    /// locally ticking values and do not make the timers jump.
    /// </summary>
    public void InitLostCityData(LostCityGameState gameState)
    {
        DateTime now = Global.GetCorrectDateTime();

        if (mLostCityGameState == null
            || gameState.ActivityCurState != mLostCityGameState.ActivityCurState
            || gameState.MapCopyCurState != mLostCityGameState.MapCopyCurState
            || gameState.MapCopyFloorNum != mLostCityGameState.MapCopyFloorNum
            )
        {
            mRefreshTime = gameState.MapCopyNextStateTimeInterval;
            mLeftFightEndTime = gameState.ActivityNextStateTimeInterval;
        }

        mLostCityGameState = gameState;
        SettingMapVO mapItem = ConfigVO<SettingMapVO>.Instance.GetData(Global.Data.roleData.MapCode);


        // Turns the map name onto one line. The padded forms are replaced first so that "A\n B"
        // becomes "A B" and not "A  B".
        m_TittleLabel.text = mapItem.Name.Replace("\n ", " ").Replace(" \n"," ").Replace("\n"," ");

        m_LeftMonsterLb.text = gameState.MapCopyMonsterNum.ToString();
        m_LeftBossLb.text = gameState.MapCopyBossNum.ToString();

        // The monster and boss rows appear only above the first floor, and only once the activity
        // is past FightEnter. In every other case they are hidden and the state label shows the
        // countdown caption.
        if (mLostCityGameState.MapCopyFloorNum == LostCityMapCopyCfgID.First ||
           mLostCityGameState.ActivityCurState <= LostCityActivityState.FightEnter)
        {
            m_LeftMonsterLb.transform.parent.gameObject.SetActive(false);
            m_LeftBossLb.transform.parent.gameObject.SetActive(false);
            m_LblState.text = TMLocalization.Get("STR_DAOJISHI5312");
        }
        else
        {
            m_LeftBossLb.transform.parent.gameObject.SetActive(true);
            m_LeftMonsterLb.transform.parent.gameObject.SetActive(true);
            m_LblState.text = TMLocalization.Get("STR_HUODONGJIESHU5313");
        }

        StartCount();

    }


    /// <summary>
    /// Only the first call resets the sub-second accumulator and draws the labels at once. Later
    /// calls just keep the ticker running, so new data never restarts the one-second cadence.
    /// </summary>
    private void StartCount()
    {
        if (!m_CountTime)
        {
            m_TimeDelta = 0;
            UpdateOneSec();
        }
        m_CountTime = true;
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Called once per elapsed second. The fight countdown is not clamped and its label stops
    /// refreshing once it goes below zero. The refresh countdown is held at zero.
    /// </summary>
    private void UpdateOneSec()
    {
        mLeftFightEndTime--;
        mRefreshTime--;

        if (mLeftFightEndTime < 0)
        {
            
        }
        else
        {
            m_LblTimeTic.text = UIHelper.FormatSecsWithColor(mLeftFightEndTime, "-");
        }

        if (mRefreshTime < 0)
        {
            mRefreshTime = 0;
        }

        bool showCd = false;
        // The first floor, with the copy in state None, is the waiting stage before the activity
        // starts.
        if (mLostCityGameState.MapCopyFloorNum == LostCityMapCopyCfgID.First && mLostCityGameState.MapCopyCurState == LostCityMapCopyState.None)
        {
            // The warning fires only once per window instance, when fewer than 30 seconds remain
            // and only in the LostCity scene. The box closes itself about a second before the
            // countdown ends: with 29 left, it closes after 28 seconds.
            if (!bShowEnterWarning && mRefreshTime < 30)
            {
                bShowEnterWarning = true;


                AldaRix.GameFramework.Logic.SceneUIClasses sceneClass = AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass();

                if (sceneClass == AldaRix.GameFramework.Logic.SceneUIClasses.LostCity)
                {

                    MsgBoxUILogic msgBox = DalbeNo.MessageBoxStyle1(
                        TMLocalization.Get("STR_HUODONGJIJIANGKAISHI5314"));
                    UIHelper.DelayInvokeOnlyOnce(Mathf.Max(0f, mRefreshTime - 1), new EventHandler((object s, EventArgs e) =>
                    {
                        msgBox.Close();
                    }));
                }
            }


            m_State.text = TMLocalization.Get("STR_DENGDAIHUODONGKAISHI5315");
            showCd = true;
        }
        else if (mLostCityGameState.MapCopyFloorNum > LostCityMapCopyCfgID.First)
        {
            if (mLostCityGameState.MapCopyCurState == LostCityMapCopyState.Opening)
            {
                m_State.text = TMLocalization.Get("STR_DENGDAIZHANMENGMOSHI5316");
                showCd = true;
            }
            else if (mLostCityGameState.MapCopyCurState == LostCityMapCopyState.Opened)
            {
                m_State.text = string.Format(
                                           TMLocalization.Get("STR_CENGJIJIANGCHUXIAN5317"), 
                                           mLostCityGameState._MapCopyFloorNum - 1);
                showCd = true;   //下层倒计时
            }
            else if (mLostCityGameState.MapCopyCurState == LostCityMapCopyState.Preparing)
            {
                //入口
                if (mLostCityGameState.MapCopyFloorNum != LostCityMapCopyCfgID.King)
                {
                    m_State.text = string.Format(
                        TMLocalization.Get("STR_CENGRUKOUYIDAKAI5318"), 
                        mLostCityGameState._MapCopyFloorNum);
                }
                else
                {
                    m_State.text = TMLocalization.Get("STR_YIBEIJIBAIHUODONG288");
                    showCd = true;
                }
            }
            else if (mLostCityGameState.MapCopyCurState == LostCityMapCopyState.Ready)
            {
                if (mLostCityGameState.MapCopyFloorNum != LostCityMapCopyCfgID.King)
                {
                    m_State.text = TMLocalization.Get("STR_JIBAIBENCENGKAIQI289");
                }
                else
                {
                    m_State.text = TMLocalization.Get("STR_JIBAI290");
                }
            }
            else if (mLostCityGameState.ActivityCurState == LostCityActivityState.FightOver && mLostCityGameState.MapCopyCurState == LostCityMapCopyState.ReachOut)
            {
                m_State.text = TMLocalization.Get("STR_YIBEIJIBAIHUODONG288");
                showCd = true;
            }
        }
        // The active check avoids calling SetActive on every tick when visibility has not changed.
        if (showCd)
        {
            if (!m_StateLeftTime.gameObject.activeSelf)
            {
                m_StateLeftTime.gameObject.SetActive(true);
            }
            m_StateLeftTime.text = UIHelper.FormatSecsWithColor(mRefreshTime, "-");
        }
        else
        {
            if (m_StateLeftTime.gameObject.activeSelf)
            {
                m_StateLeftTime.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Accumulates frame time and fires at most one tick per frame. Subtracting 1 keeps the
    /// remainder: 0.6 + 0.6 = 1.2 fires a tick and leaves 0.2. A long frame, say 2.5 s, fires once
    /// and drains the rest over the next frames.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            if (m_TimeDelta > 1)
            {
                UpdateOneSec();
                m_TimeDelta -= 1;
            }
        }
    }
    public static bool InLostCity()
    {
        AldaRix.GameFramework.Logic.SceneUIClasses sceneClass = AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass();
        return InLostCity(sceneClass);
    }

    /// <summary>
    /// Depends on the enum declaring LostCity1 through LostCity5 in one contiguous run. Both ends
    /// are inclusive.
    /// </summary>
    public static bool InLostCity(AldaRix.GameFramework.Logic.SceneUIClasses sceneClass)
    {
        if (sceneClass >= AldaRix.GameFramework.Logic.SceneUIClasses.LostCity1
            && sceneClass <= AldaRix.GameFramework.Logic.SceneUIClasses.LostCity5
            )
        {
            return true;
        }
        return false;
    }
}
