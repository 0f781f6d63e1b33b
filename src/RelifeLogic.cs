/*
 * Runs the window shown when the player dies (it plays the player-death sound on open). The static
 * ShowRelife entry closes windows that would conflict, opens this window and hands the death
 * parameters to LoadStaticInfo. LoadStaticInfo fills a RelifeData record, resolves the killer's
 * name and lays the panel out for the current scene and death type. A one-second timer counts
 * TimeCount down and calls RelifeOnOriginalPoint when it reaches zero. A second one-second timer
 * drives the ShengYuan countdown after a help request is sent, and curState decides which timer
 * and which buttons are live. Close resets data and stops both timers, so LoadStaticInfo must run
 * again before any tick or refresh can read data.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Server.Data;
using Server.Tools;
using Server.Protocol;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using UnityEngine;
using TMAudio;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;

/// <summary>
/// Window class for the death panel; the static methods near the end look up the single
/// E_UIWindows_Relife instance through GameUIFrameLogic rather than holding a reference to it.
/// </summary>
public class RelifeLogic : AldaRix.UIEngine.TMUIBase
{
    /// <summary>
    /// Holds the state for one death. LoadStaticInfo creates it or reuses it, and Reset sets it
    /// back to null, so every method that reads data needs LoadStaticInfo to have run since the
    /// last Close.
    /// </summary>
    public class RelifeData
    {
        /// <summary>
        /// Seconds left on the main countdown. RelifePartTimer_Tick lowers it by one per tick and
        /// clamps it at 0.
        /// </summary>
        public int TimeCount;
                
        /// <summary>
        /// Death type passed in through ShowRelife. Types 0, 1 and 5 show the main and wait bodies,
        /// and types 3, 6 and 10 pick different countdown captions.
        /// </summary>
        public int nType;
        
        public string attackName;

        /// <summary>
        /// Start time for TickProc; it is compared with Global.GetCorrectLocalTime, and the
        /// difference is divided by 1000 to get whole seconds.
        /// </summary>
        public long StartTicks;
        
        /// <summary>
        /// Free VIP uses already taken; a free in-place relife is offered while this stays below
        /// VIPReLifeNum.
        /// </summary>
        public int UseVipReLifeNum;
        
        /// <summary>
        /// Free VIP uses allowed at the player's VIP level, read from the VIPResurrectionAdd
        /// parameter.
        /// </summary>
        public int VIPReLifeNum;
        
        /// <summary>
        /// Item count needed for an in-place relife. The default is -1, and any owned count is
        /// &gt;= -1.
        /// </summary>
        public int goodsNum;
        
        /// <summary>
        /// Currency cost of an in-place relife; a negative value is treated as 10 wherever the cost
        /// is shown or checked.
        /// </summary>
        public int zhuanShiNum;
        
        /// <summary>
        /// ShengYuan uses already taken. It is compared with maxShengYuanNum and embedded in the
        /// help chat message.
        /// </summary>
        public int shengYuanNum;
        
        /// <summary>
        /// Name of the helper, set by HandShengYuanSuccessBack and shown in the FuHuo state.
        /// </summary>
        public string helpname;
        
        /// <summary>
        /// Seconds left on the ShengYuan countdown. HandleShengYuanBack loads it from the class
        /// field shengYuanTime, and each ShengYuan tick lowers it.
        /// </summary>
        public int shengYuanTime;
        
        /// <summary>
        /// Copy of TimeCount taken after each main-countdown tick.
        /// </summary>
        public int lastDaoJiShi;
        
        /// <summary>
        /// Time value passed through ShowRelife and embedded in the ShengYuan chat token.
        /// </summary>
        public long curTime;
    }
    
    /// <summary>
    /// Normal and Normal1 both let the main countdown tick. ShengYuan runs the help countdown, and
    /// FuHuo shows the helped relife button. RefreshRelifeUI switches widgets for each value.
    /// </summary>
    public enum RelifeState
    {
        Normal = 0,
        Normal1 = 1,
        ShengYuan = 2,
        FuHuo = 3,
    }

    /// <summary>
    /// These string constants are child object names that GetComponent passes to GetTMButton,
    /// GetLabel, GetSprite and GetGameObject.
    /// </summary>
    private const string HuiChenFuhuo = "HuiChenFuhuo";

    private const string YuanDiFuhuo = "YuanDiFuhuo";

    //击杀者名称
    private const string nameLab = "nameLab";

    private const string huichenLab = "huichenLab";

    private const string yuandiLab = "yuandiLab";

    /// <summary>
    /// Countdown number label. It is public so that the static ShowJingJiChangRelife can hide it on
    /// the instance it looks up.
    /// </summary>
    public UILabel m_autoExit;

    private const string autoExit = "autoExit";

    private const string VipSprite = "VipSprite";

    private const string GoldSprite = "GoldSprite";

    //Main
    public GameObject m_MainBody;

    private const string MainBody = "MainBody";

    private const string FuHuo3 = "FuHuo3";

    private const string YuanDi3 = "YuanDi3";

    private const string YuanDiFuhuo3 = "YuanDiFuhuo3";

    private const string GoldSprite3 = "GoldSprite3";

    private const string autoExitLabel = "autoExitLabel";

    /// <summary>
    /// The order is fixed and matches the switch in RefreshBtns: 0 is QiangHua, 1 is PetLevel, 2 is
    /// ChiBang and 3 is BaoShi. Reordering one without the other pairs buttons with the wrong
    /// visibility test.
    /// </summary>
    public TMButton[] btns = new TMButton[4];

    /// <summary>
    /// Slot positions that RefreshBtns hands out in order to the visible buttons only.
    /// </summary>
    private Vector3[] vecs = new Vector3[4];

    private const string QiangHuaBtn = "QiangHuaBtn";

    private const string ChiBangBtn = "ChiBangBtn";

    private const string BaoShiBtn = "BaoShiBtn";

    private const string PetLevelBtn = "PetLevelBtn";

    //生援
    private const string ShengYuanParent = "ShengYuanParent";

    private const string ShengYuanBtn = "ShengYuanBtn";

    private const string ShenYuanDownLab = "ShenYuanDownLab";

    private const string CancelShengYuanBtn = "CancelShengYuanBtn";

    private const string FuHuoBtn = "FuHuoBtn";

    private GameObject m_Labels;

    private const string Labels = "Labels";

    private GameObject m_WaitBody;

    private const string WaitBody = "WaitBody";

    private GameObject m_SiWangRed_effect;

    private const string SiWangRed_effect = "SiWangRed_effect";

    private GameObject m_SiWangDaoJiShiRed_effect;

    private const string SiWangDaoJiShiRed_effect = "SiWangDaoJiShiRed_effect";

    private GameObject m_SiWangDaoJiShiGreenHuanRed_effect;

    private const string SiWangDaoJiShiGreenHuanRed_effect = "SiWangDaoJiShiGreenHuanRed_effect";

    private GameObject m_SiWangDaoJiShiGreen_effect;

    private const string SiWangDaoJiShiGreen_effect = "SiWangDaoJiShiGreen_effect";

    private GameObject m_SiWangDaoJiShiRedHuanGreen_effect;

    private const string SiWangDaoJiShiRedHuanGreen_effect = "SiWangDaoJiShiRedHuanGreen_effect";

    private GameObject m_SiWangGreen_effect;

    private const string SiWangGreen_effect = "SiWangGreen_effect";

    private GameObject m_ShengYuanParent;

    private TMButton m_ShengYuanBtn;

    private TMButton m_CancelShengYuanBtn;

    private TMButton m_FuHuoBtn;

    private GameObject m_ShenYuanDownLab;

    private TMButton m_QiangHuaBtn;

    private TMButton m_ChiBangBtn;

    private TMButton m_BaoShiBtn;

    private TMButton m_PetLevelBtn;

    private TMButton m_HuiChenFuhuo;
    private TMButton m_YuanDiFuhuo;
    private TMButton m_YuanDiFuhuo3;
    private UILabel m_nameLab;
    private UILabel m_huichenLab;
    private UILabel m_yuandiLab;


    private UISprite m_vipSprite;
    private UISprite m_GoldSprite;

    //Main
    private GameObject m_FuHuo3;
    private UILabel m_YuanDi3;
    private GameObject m_GoldSprite3;
    private UILabel m_autoExitLabel;

    /// <summary>
    /// Length in seconds of the TickProc countdown that keeps both relife buttons disabled.
    /// </summary>
    private const int TimeSec = 15;

    /// <summary>
    /// Null between Close and the next LoadStaticInfo; ticks and refreshes dereference it without
    /// checks.
    /// </summary>
    private RelifeData data = null;
    /// <summary>
    /// Main countdown timer. StartHeart creates it only when this is null, and StopHeart sets it
    /// back to null.
    /// </summary>
    private DispatcherTimer _Timer = null;

    /// <summary>
    /// Set to Normal by LoadStaticInfo and changed by the ShengYuan callbacks before each
    /// RefreshRelifeUI.
    /// </summary>
    private RelifeState curState = RelifeState.Normal;

    /// <summary>
    /// While false, Close returns without doing anything. The side buttons clear it while their
    /// window is open, and LoadStaticInfo sets it back to true.
    /// </summary>
    public bool isAllowClose = true;
    /// <summary>
    /// ShengYuan countdown timer, started in the ShengYuan state and stopped in the FuHuo and
    /// Normal1 states and in Reset.
    /// </summary>
    private DispatcherTimer shenYuanTimer = null;
    /// <summary>
    /// Read from the ShengYuanNum system parameter on every LoadStaticInfo call.
    /// </summary>
    private int maxShengYuanNum = 0;
    /// <summary>
    /// Read from the ShengYuanTime system parameter and copied into data.shengYuanTime each time a
    /// help request succeeds.
    /// </summary>
    private int shengYuanTime = 0;

    /// <summary>
    /// Identifies this window to the UI framework as E_UIWindows_Relife.
    /// </summary>
    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Relife;
    }

    /// <summary>
    /// Uses the parent level in the JingJiChang, Challenge, Challenge_KF and YongZheShiLian scenes
    /// and the message-box level everywhere else.
    /// </summary>
    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        var sceneUIClass = Global.GetMapSceneUIClass();
        if (sceneUIClass == SceneUIClasses.JingJiChang ||
            sceneUIClass == SceneUIClasses.Challenge ||
            sceneUIClass == SceneUIClasses.Challenge_KF ||
            sceneUIClass == SceneUIClasses.YongZheShiLian)
            return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_Parent;
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    /// <summary>
    /// An already open instance is closed first, which runs Reset (unless isAllowClose is false),
    /// before the layout is loaded again and the death sound plays.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }

        base.Open();
        this.LoadUIByPath(UIConst.UI_ACTIVITY_RELIFE_PATH);
        this.OpenForm();

        TMAudioManager.Instance.PlaySound("MOTION_Game_Playerdeath");
    }

    /// <summary>
    /// On load, closes an open QieCuo window and any open trade message, binds all widgets and
    /// handlers through GetComponent, then calls RequesRelifeInfo.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        ////切磋处理
        var qieCuoUi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_QieCuoUI) as QieCuoLogic; 
        if (qieCuoUi != null && qieCuoUi.isOpen())
        {
            qieCuoUi.Close();
        }

        var msg = PlayZone.GetInstance().jiaoyiMsg;
        if (null != msg && msg.isOpen())
        {
            msg.OnButtonClose();
            msg = null;
        }

        this.GetComponent();
        
        RequesRelifeInfo();
    }

    /// <summary>
    /// Runs RefreshBtns, which needs btns to be filled already by GetComponent in
    /// InitializeComponent.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshBtns();
    }

    /// <summary>
    /// Does nothing while a side window holds isAllowClose false. Otherwise it clears data and
    /// stops the timers before the base close.
    /// </summary>
    public override void Close()
    {
        if (!isAllowClose)
            return;
        Reset();
        base.Close();
    }

    /// <summary>
    /// Activates exactly one effect state. Index 0 is red only, 1 is the red countdown, 2 is red
    /// turning green, 3 is green, 4 is steady green, and 5 is green turning red with red. It
    /// returns early before GetComponent has bound the effects.
    /// </summary>
    public void PlayAnim(int index = 0)
    {
        if (m_SiWangDaoJiShiGreen_effect == null)
            return;
        if (index == 0 && m_SiWangDaoJiShiGreen_effect != null)
        {
            m_SiWangRed_effect.SetActive(true);
            m_SiWangDaoJiShiRed_effect.SetActive(false);
            m_SiWangDaoJiShiRedHuanGreen_effect.SetActive(false);
            m_SiWangGreen_effect.SetActive(false);
            m_SiWangDaoJiShiGreen_effect.SetActive(false);
            m_SiWangDaoJiShiGreenHuanRed_effect.SetActive(false);
        }
        else if (index == 1)
        {
            // Switching the red countdown off before switching it on makes it re-enable on every
            // call; the main tick calls this once per second.
            if (m_SiWangDaoJiShiRed_effect.activeSelf)
                m_SiWangDaoJiShiRed_effect.SetActive(false);
            m_SiWangDaoJiShiRed_effect.SetActive(true);
            if (!m_SiWangRed_effect.activeSelf)
                m_SiWangRed_effect.SetActive(true);
            m_SiWangDaoJiShiRedHuanGreen_effect.SetActive(false);
            m_SiWangGreen_effect.SetActive(false);
            m_SiWangDaoJiShiGreen_effect.SetActive(false);
            m_SiWangDaoJiShiGreenHuanRed_effect.SetActive(false);
        }
        else if (index == 2)
        {
            m_SiWangDaoJiShiRedHuanGreen_effect.SetActive(true);
            m_SiWangRed_effect.SetActive(false);
            m_SiWangDaoJiShiRed_effect.SetActive(false);
            m_SiWangGreen_effect.SetActive(false);
            m_SiWangDaoJiShiGreen_effect.SetActive(false);
            m_SiWangDaoJiShiGreenHuanRed_effect.SetActive(false);
        }
        else if (index == 3)
        {
            m_SiWangGreen_effect.SetActive(true);
            m_SiWangDaoJiShiRedHuanGreen_effect.SetActive(false);
            m_SiWangRed_effect.SetActive(false);
            m_SiWangDaoJiShiRed_effect.SetActive(false);
            m_SiWangDaoJiShiGreen_effect.SetActive(false);
            m_SiWangDaoJiShiGreenHuanRed_effect.SetActive(false);
        }
        else if (index == 4)
        {
            // The green countdown effect is switched on and then straight off, so it ends inactive
            // while the green effect stays on.
            if (m_SiWangDaoJiShiGreen_effect != null)
            {
                m_SiWangDaoJiShiGreen_effect.SetActive(true);
                m_SiWangDaoJiShiGreen_effect.SetActive(false);
            }

            m_SiWangRed_effect.SetActive(false);
            m_SiWangDaoJiShiRed_effect.SetActive(false);
            m_SiWangDaoJiShiRedHuanGreen_effect.SetActive(false);
            if (!m_SiWangGreen_effect.activeSelf)
                m_SiWangGreen_effect.SetActive(true);
            m_SiWangDaoJiShiGreenHuanRed_effect.SetActive(false);
        }
        else if (index == 5)
        {
            // Used by the cancel button before its 1.2 second delay; red is switched on together
            // with the green-to-red transition.
            m_SiWangDaoJiShiGreenHuanRed_effect.SetActive(true);
            m_SiWangRed_effect.SetActive(true);
            m_SiWangDaoJiShiRed_effect.SetActive(false);
            m_SiWangDaoJiShiRedHuanGreen_effect.SetActive(false);
            m_SiWangGreen_effect.SetActive(false);
            m_SiWangDaoJiShiGreen_effect.SetActive(false);
        }
    }

    /// <summary>
    /// Binds every widget by name, sets fixed local offsets on the six effects, and wires the
    /// button handlers. Many handlers read data, so they only work after LoadStaticInfo.
    /// </summary>
    private void GetComponent()
    {
        m_Labels = GetGameObject(Labels);

        m_WaitBody = GetGameObject(WaitBody);
        m_SiWangGreen_effect = GetGameObject(SiWangGreen_effect);
        // Local offsets of the effects: the two steady effects sit at x 2, y 19; the red countdown
        // sits at y 21; the rest sit at x 0, y 19.
        m_SiWangGreen_effect.transform.localPosition = new Vector3(2f, 19f, 0f);
        m_SiWangDaoJiShiRedHuanGreen_effect = GetGameObject(SiWangDaoJiShiRedHuanGreen_effect);
        m_SiWangDaoJiShiRedHuanGreen_effect.transform.localPosition = new Vector3(0f, 19f, 0f);
        m_SiWangDaoJiShiGreen_effect = GetGameObject(SiWangDaoJiShiGreen_effect);
        m_SiWangDaoJiShiGreen_effect.transform.localPosition = new Vector3(0f, 19f, 0f);
        m_SiWangDaoJiShiGreenHuanRed_effect = GetGameObject(SiWangDaoJiShiGreenHuanRed_effect);
        m_SiWangDaoJiShiGreenHuanRed_effect.transform.localPosition = new Vector3(0f, 19f, 0f);
        m_SiWangRed_effect = GetGameObject(SiWangRed_effect);
        m_SiWangRed_effect.transform.localPosition = new Vector3(2f, 19f, 0f);
        m_SiWangDaoJiShiRed_effect = GetGameObject(SiWangDaoJiShiRed_effect);
        m_SiWangDaoJiShiRed_effect.transform.localPosition = new Vector3(0f, 21f, 0f);

        m_ShengYuanParent = GetGameObject(ShengYuanParent);
        m_ShenYuanDownLab = GetGameObject(ShenYuanDownLab);


        m_ShengYuanBtn = GetTMButton(ShengYuanBtn);
        m_CancelShengYuanBtn = GetTMButton(CancelShengYuanBtn);
        m_FuHuoBtn = GetTMButton(FuHuoBtn);
        // Only sends the request. The window changes state when OnClickShenYuanBack receives the
        // result.
        m_ShengYuanBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            GameInstance.Game.RequestShengYuan();
        };
        // Plays the green-to-red effect, then after 1.2 seconds puts the main countdown value back
        // into the label, cancels the guild help, and switches to Normal1. Normal1 stops the
        // ShengYuan timer and restarts the main timer if it is not running.
        m_CancelShengYuanBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            PlayAnim(5);
            UIHelper.DelayInvoke(1.2f, (s1, e) =>
            {
                // Restores the number that OnClickShenYuan cleared; data.TimeCount stopped
                // changing while the state was ShengYuan, because the main tick ignores that
                // state.
                m_autoExit.text = data.TimeCount.ToString();
                GameInstance.Game.CancelGuildHelp();
                this.curState = RelifeState.Normal1;
                this.RefreshRelifeUI();
                PlayAnim();
            });
        };
        // In the PKKing scene the click goes to the ChiSeYaoSai task window's settlement callback
        // with 1. In any other scene it relifes at the leader point.
        m_FuHuoBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            if (Global.GetMapSceneUIClass() == SceneUIClasses.PKKing)
            {
                var chiSeYaoSaiTaskUILogic =
                    GameUIFrameLogic.GetInstance()
                        .GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiSeYaoSaiRaskUILogic) as
                        ChiSeYaoSaiTaskUILogic;
                chiSeYaoSaiTaskUILogic.JieSuanLeftBtnCallBack(1);
            }
            else
            {
                Global.Data.GameScene.RelifeOnLeaderPoint();
            }
        };

        m_QiangHuaBtn = GetTMButton(QiangHuaBtn);
        m_ChiBangBtn = GetTMButton(ChiBangBtn);
        m_BaoShiBtn = GetTMButton(BaoShiBtn);
        m_PetLevelBtn = GetTMButton(PetLevelBtn);
        // Filled in the order RefreshBtns expects; see the note on btns.
        btns[0] = m_QiangHuaBtn;
        btns[1] = m_PetLevelBtn;
        btns[2] = m_ChiBangBtn;
        btns[3] = m_BaoShiBtn;
        // Slot 0 and slot 1 form the upper row at y 8; slot 2 and slot 3 form the lower row at y
        // -102.
        vecs[0] = new Vector3(-239, 8, 0);
        vecs[1] = new Vector3(239, 8, 0);
        vecs[2] = new Vector3(-170, -102, 0);
        vecs[3] = new Vector3(168, -102, 0);
        // Hides this panel and blocks Close, then opens the target window and registers a close
        // callback that unblocks Close and shows the panel again. The other three side buttons
        // follow the same pattern with their own window type.
        m_QiangHuaBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            if (aTmUIPanel != null)
            {
                aTmUIPanel.gameObject.SetActive(false);
            }

            isAllowClose = false;
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LianLuQiangHua, true, false, true, true);
            // The callback looks the window up again instead of capturing this, so it only touches
            // an instance that is still open when the target window closes.
            DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindows_LianLuQiangHua, () =>
            {
                var relifeUi =
                    GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Relife) as
                        RelifeLogic;
                if (relifeUi != null && relifeUi.isOpen())
                {
                    relifeUi.isAllowClose = true;
                    if (relifeUi.aTmUIPanel != null)
                    {
                        relifeUi.aTmUIPanel.gameObject.SetActive(true);
                    }
                }
            });
        };
        // Same hide, block and restore pattern for the ChiBang window.
        m_ChiBangBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            if (aTmUIPanel != null)
            {
                aTmUIPanel.gameObject.SetActive(false);
            }

            isAllowClose = false;
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChiBangUI, true, false, true, true);
            DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindows_ChiBangUI, () =>
            {
                var relifeUi =
                    GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Relife) as
                        RelifeLogic;
                if (relifeUi != null && relifeUi.isOpen())
                {
                    relifeUi.isAllowClose = true;
                    if (relifeUi.aTmUIPanel != null)
                    {
                        relifeUi.aTmUIPanel.gameObject.SetActive(true);
                    }
                }
            });
        };
        // Same hide, block and restore pattern for the EquipBaoShi window.
        m_BaoShiBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            if (aTmUIPanel != null)
            {
                aTmUIPanel.gameObject.SetActive(false);
            }

            isAllowClose = false;
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_EquipBaoShi, true, false, true, true);
            DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindows_EquipBaoShi, () =>
            {
                var relifeUi =
                    GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Relife) as
                        RelifeLogic;
                if (relifeUi != null && relifeUi.isOpen())
                {
                    relifeUi.isAllowClose = true;
                    if (relifeUi.aTmUIPanel != null)
                    {
                        relifeUi.aTmUIPanel.gameObject.SetActive(true);
                    }
                }
            });
        };
        // Same hide, block and restore pattern for the JingLin main window.
        m_PetLevelBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            if (aTmUIPanel != null)
            {
                aTmUIPanel.gameObject.SetActive(false);
            }

            isAllowClose = false;
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingLin_Main, true, false, true, true);
            DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindows_JingLin_Main, () =>
            {
                var relifeUi =
                    GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Relife) as
                        RelifeLogic;
                if (relifeUi != null && relifeUi.isOpen())
                {
                    relifeUi.isAllowClose = true;
                    if (relifeUi.aTmUIPanel != null)
                    {
                        relifeUi.aTmUIPanel.gameObject.SetActive(true);
                    }
                }
            });
        };


        m_HuiChenFuhuo = GetTMButton(HuiChenFuhuo);
        m_YuanDiFuhuo = GetTMButton(YuanDiFuhuo);
        m_nameLab = GetLabel(nameLab);
        m_huichenLab = GetLabel(huichenLab);
        m_yuandiLab = GetLabel(yuandiLab);
        m_autoExit = GetLabel(autoExit);
        m_vipSprite = GetSprite(VipSprite);
        m_GoldSprite = GetSprite(GoldSprite);

        m_MainBody = GetGameObject(MainBody);
        m_FuHuo3 = GetGameObject(FuHuo3);
        m_YuanDi3 = GetLabel(YuanDi3);
        m_GoldSprite3 = GetGameObject(GoldSprite3);

        m_YuanDiFuhuo3 = GetTMButton(YuanDiFuhuo3);
        m_autoExitLabel = GetLabel(autoExitLabel);
        // The in-place relife buttons from both layouts (YuanDiFuhuo and YuanDiFuhuo3) share one
        // handler.
        m_HuiChenFuhuo.MouseLeftButtonUp = OnClickHuiCheng;
        m_YuanDiFuhuo.MouseLeftButtonUp = OnClickYuanDi;
        m_YuanDiFuhuo3.MouseLeftButtonUp = OnClickYuanDi;
    }

    /// <summary>
    /// Announces the help request in chat and moves to the ShengYuan state. The message embeds a
    /// token made of HelpShengYuan, the role id, data.shengYuanNum, data.curTime and End, joined by
    /// underscores inside full-width braces.
    /// </summary>
    private void OnClickShenYuan()
    {
        var mapCode = Global.Data.roleData.MapCode;
        // The current map code must be a key in the SettingMapVO table, because the indexer is
        // used directly.
        SettingMapVO mapData = ConfigVO<SettingMapVO>.Instance.GetData()[mapCode];
        string str = TMTools.GetString("<font color=#52c5e1>", Global.Data.roleData.RoleName, TMLocalization.Get("STR_ZAI5148"), mapData.Name, TMLocalization.Get("STR_BEIJIDAOQINGQIUZHAN5149"),
            "｛", "HelpShengYuan", "_", Global.Data.roleData.RoleID, "_", data.shengYuanNum, "_", data.curTime, "_", "End", "｝", TMLocalization.Get("STR_BANGQIFUHUO5150"), "｛-｝");
        // In multi-language mode the localized words are replaced by ~key~ markers, so each
        // reader's client can fill in its own text; the token part stays the same.
        if (Context.IsMultiLanguage)
            str = TMTools.GetString("<font color=#52c5e1>", Global.Data.roleData.RoleName, "~STR_ZAI5148~", mapData.Name, "~STR_BEIJIDAOQINGQIUZHAN5149~",
            "｛", "HelpShengYuan", "_", Global.Data.roleData.RoleID, "_", data.shengYuanNum, "_", data.curTime, "_", "End", "｝", "~STR_BANGQIFUHUO5150~", "｛-｝");

        // After filtering, 【 and 】 are swapped for 『 and 』 so the message keeps only the
        // corner-bracket forms of these characters.
        str = Global.ReplaceFilterFileds(str);
        str = Global.StringReplaceAll(str, "【", "『");
        str = Global.StringReplaceAll(str, "】", "』");
        PlayAnim(2);
        // The countdown number is cleared at once; the ShengYuan countdown repopulates it after
        // the 1.2 second transition.
        m_autoExit.text = string.Empty;
        curState = RelifeState.ShengYuan;
        // After the red-to-green effect, HandleShengYuanBack loads the ShengYuan countdown and
        // starts its timer, then the green effect plays and the chat is sent.
        UIHelper.DelayInvoke(1.2f, (s1, e) =>
        {
            HandleShengYuanBack();
            PlayAnim(3);
            GameInstance.Game.SpriteSendChat(3,
                Global.FormatRoleName(Global.Data.roleData),
                string.Empty,
                str, ChatType.TextOrSymbol, ChatMsgState.ChatMsgStateNormal, string.Empty, 0);
        });
    }

    /// <summary>
    /// Result 1 continues the help request, and -1 hides the request button and shows a hint. Any
    /// other result leaves the window unchanged.
    /// </summary>
    public void OnClickShenYuanBack(int result)
    {
        if (result == 1)
        {
            OnClickShenYuan();
        }
        else if (result == -1)
        {
            m_ShengYuanBtn.gameObject.SetActive(false); //不再出现救援按钮
            Super.HintMainText(TMLocalization.Get("STR_WANJIAMEIYOUZAIZHAN5151"));
        }
    }

    /// <summary>
    /// Relifes at the original point with no cost check.
    /// </summary>
    private void OnClickHuiCheng(GameObject obj)
    {
        Global.Data.GameScene.RelifeOnOriginalPoint();
    }

    /// <summary>
    /// Outside PKKing, the checks run in order: free VIP use or enough items, then enough currency,
    /// then a hint. For example, with the default goodsNum of -1 any owned count passes the item
    /// check, so the relife starts at once.
    /// </summary>
    private void OnClickYuanDi(GameObject obj)
    {
        if (Global.GetMapSceneUIClass() == SceneUIClasses.PKKing)
        {
            var chiSeYaoSaiTaskUILogic =
                GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiSeYaoSaiRaskUILogic)
                    as ChiSeYaoSaiTaskUILogic;
            chiSeYaoSaiTaskUILogic.JieSuanLeftBtnCallBack(1);
        }
        else
        {
            // A negative cost falls back to 10, matching the cost shown by RefreshUI.
            var zhanshinum = data == null || data.zhuanShiNum < 0 ? 10 : data.zhuanShiNum;
            if (data.UseVipReLifeNum < data.VIPReLifeNum ||
                GoodsManager.GetTotalGoodsCountByID(Global.Data.AliveGoodsID) >= data.goodsNum)
            {
                Global.Data.GameScene.RelifeOnLeaderPoint();
            }
            else if (Global.Data.roleData.UserMoney >= zhanshinum)
            {
                // The message box gets the cost and the IsRelife button type, and only its confirm
                // action relifes. The player's money is not checked again at that point.
                DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUYUANDIFUHUO5152"),
                    (g) => { Global.Data.GameScene.RelifeOnLeaderPoint(); }, null, MsgBoxUILogic.MsgBoxBtnType.IsRelife, 40, zhanshinum);
            }
            else
            {
                // When the item's config is missing, no hint is shown at all.
                var goods = ConfigVO<GoodVO>.Instance.GetData(Global.Data.AliveGoodsID);
                if (goods != null)
                {
                    var goodName = goods.Title;
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_YUANDIFUHUOXUYAO5153"), goodName, zhanshinum));
                }
            }
        }
    }

    private void RequesRelifeInfo()
    {
    }

    /// <summary>
    /// Stops automatic path finding, shows the killer's name and lays out the rest of the panel
    /// through RefreshUI.
    /// </summary>
    private void RefreshStaticUI()
    {
        Global.Data.GameScene.CancelAutoFindRoad(true);
        //击杀者名称
        m_nameLab.text = string.Format(TMLocalization.Get("STR_NINBEIJIBAILIAO284"), data.attackName);
        this.RefreshUI();
    }

    private void RefreshDynamicUI()
    {
        
    }

    /// <summary>
    /// Clearing data first means any late callback that reads data after Close will find it null.
    /// Both timers and the panel's coroutines are stopped.
    /// </summary>
    private void Reset()
    {
        this.data = null;

        this.StopHeart();
        StopShengYuanHeart();
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
    }

    /// <summary>
    /// Creates the timer only when none exists, so the several refresh paths that call this never
    /// stack timers or speed up the countdown.
    /// </summary>
    private void StartHeart()
    {
        if (_Timer == null)
        {
            _Timer = new DispatcherTimer("RelifePart_Timer");
            _Timer.Interval = TimeSpan.FromMilliseconds(1000);
            _Timer.Tick = RelifePartTimer_Tick;
            _Timer.Start();
        }
    }

    /// <summary>
    /// Each call stops any previous timer, then creates and starts a new timer and assigns it to
    /// shenYuanTimer.
    /// </summary>
    private void StartShengYuanHeart()
    {
        StopShengYuanHeart();
        shenYuanTimer = new DispatcherTimer("RelifePart_shengYuan");
        shenYuanTimer.Interval = TimeSpan.FromMilliseconds(1000);
        shenYuanTimer.Tick = RelifeShengYuanPartTimer_Tick;
        shenYuanTimer.Start();
    }

    //生援
    private void RelifeShengYuanPartTimer_Tick(object sender, EventArgs e)
    {
        // Runs once per second while shenYuanTimer lives. The count drops on every tick, but
        // labels and the relife only happen outside the Normal and Normal1 states.
        var sceneUIClass = Global.GetMapSceneUIClass();
        data.shengYuanTime--;
        // In practice this means ShengYuan, because entering FuHuo stops this timer.
        if (curState != RelifeState.Normal && curState != RelifeState.Normal1)
        {
            PlayAnim(4);
            if (m_autoExit != null && data.shengYuanTime >= 0)
            {
                if (sceneUIClass == SceneUIClasses.WangZheXiaGu || sceneUIClass == SceneUIClasses.TieXueLuJing || sceneUIClass==SceneUIClasses.DragonBattle)
                {
                    m_autoExit.text = data.shengYuanTime.ToString(); //复活倒计时
                    m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5155"); //倒计时结束后...
                }
                else if (sceneUIClass == SceneUIClasses.PKKing)
                {
                    m_autoExit.text = data.shengYuanTime.ToString(); //复活倒计时
                    m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5156"); //倒计时结束后可以返回主城
                }
                else if (LostCityInfoUILogic.InLostCity(sceneUIClass) || data.nType == 6)
                {
                    // In the lost city or for nType 6 only the caption changes, so the number
                    // cleared by OnClickShenYuan stays empty.
                    m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5157");
                }
                else
                {
                    m_autoExit.text = data.shengYuanTime.ToString(); //复活倒计时
                    if (data.nType == 3)
                    {
                        m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5156"); //倒计时结束后可以返回主城
                    }
                    else
                    {
                        m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5158"); //倒计时结束后可以回城
                    }
                }
            }

            // For example, with ShengYuanTime 30 the count reaches 0 on the thirtieth tick. From
            // then on every tick calls RelifeOnOriginalPoint, whatever the scene, until the timer
            // stops.
            if (data.shengYuanTime <= 0)
            {
                if (sceneUIClass == SceneUIClasses.PKKing)
                {
                    Global.Data.GameScene.RelifeOnOriginalPoint();
                }
                else
                {
                    Global.Data.GameScene.RelifeOnOriginalPoint();
                }
            }
        }
    }

    /// <summary>
    /// Main one-second countdown. It updates the number and caption for the scene and nType, and
    /// calls RelifeOnOriginalPoint once TimeCount is 0. It does nothing visible while the state is
    /// ShengYuan or FuHuo.
    /// </summary>
    private void RelifePartTimer_Tick(object sender, EventArgs e)
    {
        var sceneUIClass = Global.GetMapSceneUIClass();
        // Because of the clamp, once the count reaches 0 every later tick sees 0 again and repeats
        // the relife call until Close or Reset stops the timer.
        data.TimeCount--;
        if (data.TimeCount < 0)
        {
            data.TimeCount = 0;
        }

        if (curState == RelifeState.Normal || curState == RelifeState.Normal1)
        {
            // Restarts the red countdown effect once per second.
            PlayAnim(1);
            if (m_autoExit != null)
            {
                m_autoExit.gameObject.SetActive(true);
                //倒计时结束后,有点长，控件装不下一行，缩写之
                if (sceneUIClass == SceneUIClasses.WangZheXiaGu || sceneUIClass == SceneUIClasses.TieXueLuJing || sceneUIClass==SceneUIClasses.DragonBattle)
                {
                    m_autoExit.text = data.TimeCount.ToString(); //复活倒计时
                    m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5155"); //倒计时结束后...
                }
                else if (sceneUIClass == SceneUIClasses.PKKing)
                {
                    m_autoExit.text = data.TimeCount.ToString(); //复活倒计时
                    m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5156"); //倒计时结束后可以返回主城
                }
                else if (LostCityInfoUILogic.InLostCity(sceneUIClass) || data.nType == 6)
                {
                    m_autoExit.text = data.TimeCount.ToString(); //复活倒计时
                    m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5157"); //倒计时结束后可以原地复活
                }
                    //新版拔剑台
                else if (sceneUIClass == SceneUIClasses.BaBieTa)
                {
                    // In BaBieTa the number label shows fixed text instead of the count, though
                    // the count still runs and still triggers the relife at 0.
                    m_autoExit.text = TMLocalization.Get("STR_XIBAI303");
                    m_autoExitLabel.text = TMLocalization.Get("STR_BENCENGTONGGUANHUODE304");
                }
                else
                {
                    m_autoExit.text = data.TimeCount.ToString(); //复活倒计时
                    // Within the default scenes, nType 10 and nType 3 have their own captions, and
                    // every other type uses the generic one.
                    if (data.nType == 10)
                    {
                        m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU305");
                    }
                    else if (data.nType == 3)
                    {
                        m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5156"); //倒计时结束后可以返回主城
                    }
                    else
                    {
                        m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5158"); //倒计时结束后可以回城
                    }
                }
            }

            // Recorded after the caption update, so it holds the value that was just shown.
            data.lastDaoJiShi = data.TimeCount;
            // For example, nSec 15 shows 14 on the first tick and reaches 0 on the fifteenth,
            // which triggers RelifeOnOriginalPoint.
            if (0 >= data.TimeCount)
            {
                if (data.TimeCount == 0)
                {
                    if (sceneUIClass == SceneUIClasses.PKKing)
                    {
                        Global.Data.GameScene.RelifeOnOriginalPoint();
                    }
                    else
                    {
                        Global.Data.GameScene.RelifeOnOriginalPoint();
                    }
                }
                else
                {
                    if ((Math.Abs(data.TimeCount) % 5) == 0 &&
                        sceneUIClass != SceneUIClasses.PKKing)
                    {
                        switch (sceneUIClass)
                        {
                            case SceneUIClasses.PaTa:
                                Global.Data.GameScene.RelifeOnOriginalPoint();
                                break;
                            case SceneUIClasses.ShengTianTaTower:
                                Global.Data.GameScene.RelifeOnOriginalPoint();
                                break;
                            case SceneUIClasses.ZhuShenShengLian:
                                Global.Data.GameScene.RelifeOnOriginalPoint();
                                break;
                            default:
                                Global.Data.GameScene.RelifeOnOriginalPoint();
                                break;
                        }
                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears Tick and sets the field back to null after disposing, so StartHeart can build a fresh
    /// timer later.
    /// </summary>
    private void StopHeart()
    {
        if (_Timer == null)
            return;
        _Timer.Stop();
        _Timer.Dispose();
        _Timer.Tick = null;
        _Timer = null;
    }

    private void StopShengYuanHeart()
    {
        if (shenYuanTimer == null)
            return;
        shenYuanTimer.Stop();
        shenYuanTimer.Dispose();
        shenYuanTimer.Tick = null;
        shenYuanTimer = null;
    }

    /// <summary>
    /// Shows each side button whose test passes and packs the visible ones into vecs in order. For
    /// example, if only QiangHua and ChiBang pass, QiangHua goes to vecs[0] and ChiBang (at index
    /// 2) goes to vecs[1].
    /// </summary>
    private void RefreshBtns()
    {
        var index = 0;
        var show = false;
        for (int i = 0, count = btns.Length; i < count; i++)
        {
            switch (i)
            {
                case 0:
                    show = ShowQiangHuaBtn();
                    break;
                case 1:
                    show = ShowPetLevelBtn();
                    break;
                case 2:
                    show = ShowChiBangBtn();
                    break;
                case 3:
                    show = ShowBaoShiBtn();
                    break;
            }

            btns[i].gameObject.SetActive(show);
            if (show)
            {
                // index counts visible buttons only, so it never exceeds i and stays inside vecs.
                btns[i].transform.localPosition = vecs[index];
                index++;
            }
        }
    }

    /// <summary>
    /// Shown when the function is open and some worn item can still be forged higher. An empty or
    /// null list, or a null entry, also shows it.
    /// </summary>
    private bool ShowQiangHuaBtn()
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Qianghua, false, false))
        {
            return false;
        }

        var rouleItems = Super.GData.RoleUsingGoodsDataList;
        if (null == rouleItems || rouleItems.Count <= 0)
        {
            return true;
        }
        else
        {
            // Returns at the first entry that is null or below the max forge level for its
            // quality, and false only when every entry is at its max.
            foreach (var item in rouleItems)
            {
                if (null != item.Value)
                {
                    var good = ConfigVO<GoodVO>.Instance.GetData(item.Value.GoodsID);
                    var maxLv = GoodsManager.GetMaxQiangHuaLevel(good.GoodsQuality);
                    if (item.Value.Forge_level < maxLv)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shown unless the wing has both WingID and ForgeLevel at 10 or above; a player without wing
    /// data sees it.
    /// </summary>
    private bool ShowChiBangBtn()
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GamePayerRolePartChiBang, false, false))
        {
            return false;
        }

        if (Global.Data.roleData.MyWingData != null)
        {
            if (Global.Data.roleData.MyWingData.WingID >=
                10 && Global.Data.roleData.MyWingData.ForgeLevel >= 10)
            {
                return false;
            }
        }

        return true;
    }

    private bool ShowBaoShiBtn()
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaoShiEquip, false, false))
        {
            return false;
        }

        // Depends on an existing EquipBaoShi window instance; when the framework returns none, the
        // button stays hidden.
        var form = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EquipBaoShi)
            as BaoShiEquipUILogic;
        if (form!=null&&form.CanEquipGem())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shown when fewer than 4 pets are equipped, or when any entry is null or below its max level;
    /// hidden only when every one of at least 4 pets is maxed.
    /// </summary>
    private bool ShowPetLevelBtn()
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingLingSystem, false, false))
        {
            return false;
        }

        if (null == Global.Data.equipPet || Global.Data.equipPet.Count < 4)
        {
            return true;
        }
        else
        {
            foreach (var item in Global.Data.equipPet)
            {
                if (null != item)
                {
                    var maxLv = PetLevelUpVO.GetMaxLevel(item.GoodsID);
                    if (item.Forge_level < maxLv)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    #region 静态的操作方法

    //显示界面
    public static void ShowJingJiChangRelife()
    {
        // Opens the window and loads type 0 with a count of 100000000 and 100 VIP uses, then hides
        // the main body and both countdown labels.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Relife, true, true, true, true);
        RelifeLogic relifeUi =
            GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Relife) as RelifeLogic;
        if (relifeUi!=null&&relifeUi.isOpen())
        {
            relifeUi.LoadStaticInfo(0, 100000000, 100);
            relifeUi.m_MainBody.SetActive(false);
            relifeUi.m_autoExit.gameObject.SetActive(false);
            relifeUi.m_autoExitLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Recomputes and redisplays the killer's name on the open window, if there is one.
    /// </summary>
    public static void RefreshRelife()
    {
        RelifeLogic ui =
            GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Relife) as RelifeLogic;
        if (ui != null && ui.isOpen())
        {
            ui.RefreshAttackerName();
        }
    }

    /// <summary>
    /// Main entry on death. It is skipped while the copy settlement window is open. In
    /// YongZheShiLian it hands off to the result window instead of opening this one.
    /// </summary>
    public static void ShowRelife(
        int nType = 0,
        int nSec = 0,
        int nVipReLifeNum = 0,
        int goodsNum = -1,
        int zhuanshiNum = -1,
        int usenum = -1,
        long curTime = -1)
    {
        var copyJieSuanUi =
            GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as
                CopyJieSuanUILogic;
        if (copyJieSuanUi != null && copyJieSuanUi.isOpen())
        {
            return;
        }

        SceneUIClasses sceneUIClass = Global.GetMapSceneUIClass();
        // YongZheShiLian returns without opening this window. If the result window is open, its
        // callback relifes at the original point and closes it.
        if (sceneUIClass == SceneUIClasses.YongZheShiLian)
        {
            var resultUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Result)
                as ResultUILogic;
            if (resultUI != null && resultUI.isOpen())
            {
                resultUI.ShowUI(false, (obj) =>
                {
                    Global.Data.GameScene.RelifeOnOriginalPoint();
                    resultUI.Close();
                });
            }
            return;
        }
        //关闭全部之前打开的UI
        GameUIFrameLogic.GetInstance().CloseNormalFullScreenUI();
        // Full-screen and top windows and chat are closed before the arena and challenge scenes
        // return, so those scenes lose them too without getting this window.
        GameUIFrameLogic.GetInstance().CloseNormalTop();

        var chatUi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChatUI) as 
            ChatUILogic;
        if (chatUi!=null && chatUi.isOpen())
        {
            chatUi.Close();
        }

        if (sceneUIClass == SceneUIClasses.JingJiChang ||
            sceneUIClass == SceneUIClasses.Challenge ||
            sceneUIClass == SceneUIClasses.Challenge_KF)
        {
            return;
        }

        // An open MingXiangAwardBar window is closed before this one opens.
        if (MingXiangAwardBarUILogic.Instance != null) //如果明向称号挂壁UI打开，就关之
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingXiangAwardBar, false, false, true, true);
        }
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Relife, true, true, true, true);
        RelifeLogic relifeUi =
            GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Relife) as RelifeLogic;
        // Set even when the window fails to open or is not found.
        Super.GData.isShowDead = true;
        if (relifeUi != null && relifeUi.isOpen())
        {
            // PKKing always uses a 5 second countdown, whatever nSec the caller sent.
            if (Global.GetMapSceneUIClass() == SceneUIClasses.PKKing)
            {
                nSec = 5;
            }

            // The usenum argument arrives in LoadStaticInfo as shenNum, the ShengYuan uses already
            // taken.
            relifeUi.LoadStaticInfo(nType, nSec, nVipReLifeNum,
                goodsNum, zhuanshiNum, usenum, curTime);
        }
    }

    /// <summary>
    /// Runs the normal Close, so it does nothing while a side window holds isAllowClose false.
    /// </summary>
    public static void CloseRelife()
    {
        RelifeLogic ui =
            GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Relife) as RelifeLogic;
        if (ui != null && ui.isOpen())
        {
            ui.Close();
        }
    }

    /// <summary>
    /// Sets buttons and bodies for curState. ShengYuan starts the help timer, FuHuo and Normal1
    /// stop it, and Normal1 also starts the main timer.
    /// </summary>
    private void RefreshRelifeUI()
    {
        switch (curState)
        {
            case RelifeState.Normal:
                m_ShenYuanDownLab.SetActive(false);
                m_CancelShengYuanBtn.gameObject.SetActive(false);
                if (Global.Data.roleData.Faction > 0)
                {
                    // Shown only in a guild (Faction > 0), in a Normal scene and with uses left.
                    // For example, with maxShengYuanNum 3 and shengYuanNum 1 the button text shows
                    // 2.
                    m_ShengYuanBtn.gameObject.SetActive(maxShengYuanNum > data.shengYuanNum &&
                                                        Global.GetMapSceneUIClass() == SceneUIClasses.Normal);
                    m_ShengYuanBtn.Label.text = string.Format(TMLocalization.Get("STR_FUHUOSHENGYUANCI5159"), maxShengYuanNum - data.shengYuanNum);
                    
                }
                else
                {
                    m_ShengYuanBtn.gameObject.SetActive(false);
                }

                m_CancelShengYuanBtn.gameObject.SetActive(false);
                m_FuHuoBtn.gameObject.SetActive(false);
                break;
            case RelifeState.ShengYuan:
                m_ShenYuanDownLab.SetActive(true);
                m_ShengYuanBtn.gameObject.SetActive(false);
                m_CancelShengYuanBtn.gameObject.SetActive(true);
                m_MainBody.SetActive(false);
                m_WaitBody.SetActive(false);
                m_FuHuo3.SetActive(false);

                m_FuHuoBtn.gameObject.SetActive(false);
                // Shows the full configured time at once, before the first ShengYuan tick lowers
                // data.shengYuanTime.
                m_autoExit.text = shengYuanTime.ToString();
                StartShengYuanHeart();
                break;
            // The helper's name replaces the caption, and only the FuHuo button remains.
            case RelifeState.FuHuo:
                m_ShengYuanBtn.gameObject.SetActive(false);
                m_ShenYuanDownLab.SetActive(false);
                m_FuHuoBtn.gameObject.SetActive(true);
                m_CancelShengYuanBtn.gameObject.SetActive(false);
                m_autoExitLabel.text = string.Format(TMLocalization.Get("STR_FUHUOCHENGGONGBANGZHU5160"), data.helpname);
                m_MainBody.SetActive(false);
                m_WaitBody.SetActive(false);
                m_FuHuo3.SetActive(false);
                StopShengYuanHeart();
                break;
            // Hides the whole ShengYuan area and restores the bodies for types 0, 1 and 5, as
            // RefreshUI does.
            case RelifeState.Normal1:
                m_CancelShengYuanBtn.gameObject.SetActive(false);
                m_FuHuoBtn.gameObject.SetActive(false);
                m_ShenYuanDownLab.SetActive(false);
                m_ShengYuanBtn.gameObject.SetActive(false);
                m_ShengYuanParent.SetActive(false);
                
                m_MainBody.SetActive(data.nType == 0 || data.nType == 1 || data.nType == 5);
                m_FuHuo3.SetActive(false);
                m_WaitBody.SetActive(data.nType == 0 || data.nType == 1 || data.nType == 5);
                StopShengYuanHeart();
                var mapCode = Global.Data.roleData.MapCode;
                StartHeart();
                break;
        }
    }

    /// <summary>
    /// Re-resolves the name, because the killer's sprite may have become visible after the window
    /// opened.
    /// </summary>
    public void RefreshAttackerName()
    {
        RefreshAttackData();
        m_nameLab.text = string.Format(TMLocalization.Get("STR_NINBEIJIBAILIAO284"), data.attackName);
    }

    /// <summary>
    /// Tries the attacker sprite first (using the owner for a pet), then strAttackName. If the
    /// result is empty, it tries a fixed name for id -1024, then other roles, then a system
    /// monster's master.
    /// </summary>
    private void RefreshAttackData()
    {
        var sprite = ObjectsManager.FindSprite(Global.Data.nAttackRoleID);
        if (sprite != null)
        {
            //宠物
            if (sprite.MonsterType == MonsterTypes.DSPetMonster)
            {
                // A pet's kill is credited to its owner; if the owner is not found, attackName
                // keeps its previous value.
                var owner = ObjectsManager.FindSprite((sprite as MonsterSprite).MData.MasterRoleID);
                if (owner != null)
                {
                    data.attackName = owner.VSName;
                }
            }
            else
            {
                // In ZhanMengZhanChang, BingBoss and HuoBoss kills show a fixed localized name
                // instead of the sprite name.
                if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengZhanChang)
                {
                    if (sprite.MonsterType == MonsterTypes.BingBoss
                        || sprite.MonsterType == MonsterTypes.HuoBoss)
                    {
                        data.attackName = TMLocalization.Get("STR_DIFANGJIANTA1778");
                    }
                    else
                    {
                        data.attackName = sprite.VSName;
                    }
                }
                else
                {
                    data.attackName = sprite.VSName;
                }
            }
        }
        else
        {
            data.attackName = Global.Data.strAttackName;
        }

        // Runs after every branch above, so an empty sprite name also falls through to these
        // lookups.
        if (string.IsNullOrEmpty(data.attackName))
        {
            if (Global.Data.nAttackRoleID == -1024)
            {
                data.attackName = TMLocalization.Get("STR_SHANDIAN5161");
            }
            else
            {
                RoleData tmp = null;
                if (Global.Data.OtherRoles.TryGetValue(Global.Data.nAttackRoleID, out tmp))
                {
                    data.attackName = tmp.RoleName;
                }
                else
                {
                    //宠物
                    MonsterData petdata = null;
                    // A monster id only resolves when its master is among the known other roles.
                    if (Global.Data.SystemMonsters.TryGetValue(Global.Data.nAttackRoleID, out petdata)
                        && Global.Data.OtherRoles.TryGetValue(petdata.MasterRoleID, out tmp))
                    {
                        data.attackName = tmp.RoleName;
                    }
                }
            }
        }
    }

    /// <param name="nType">死亡类型</param>
    /// <param name="nSec">倒计时</param>
    /// <param name="nVipReLifeNum">使用Vip复活考场次数</param>
    /// <param name="goodsNum">复活消耗道具数量</param>
    /// <param name="zhuanshiNum">复活消耗钻石数量</param>
    private void LoadStaticInfo(
        int nType = 0,
        int nSec = 0,
        int nVipReLifeNum = 0,
        int goodsNum = -1,
        int zhuanshiNum = -1,
        int shenNum = -1,
        long curTime = -1)
    {
        // Re-enables Close and reloads the ShengYuan limits from system parameters each time, so
        // configuration changes apply to the next death.
        isAllowClose = true;
        maxShengYuanNum = ConfigSystemParam.GetSystemParamIntNumByName("ShengYuanNum");
        shengYuanTime = ConfigSystemParam.GetSystemParamIntNumByName("ShengYuanTime");
        // Reuses the existing record while the window stays open, so fields this call does not set
        // keep their earlier values.
        if (data == null)
        {
            data = new RelifeData();
        }

        data.TimeCount = nSec;
        data.nType = nType;
        data.goodsNum = goodsNum;
        data.zhuanShiNum = zhuanshiNum;
        data.shengYuanNum = shenNum;
        // Every load starts in Normal, whatever state the previous death ended in.
        curState = RelifeState.Normal;
        RefreshAttackData();

        //VIP复活信息
        string vipRelife = ConfigSystemParam.GetSystemParamByName("VIPResurrectionAdd");
        // The parameter is a comma list indexed by VIP level, so it needs at least VIPLevel + 1
        // entries. For example, "0,1,2" at VIP level 2 gives 2 free uses.
        string[] fuhuoTime = vipRelife.Split(',');
        int viprelife = 0;
        if (fuhuoTime != null)
        {
            viprelife = Convert.ToInt32(fuhuoTime[Global.Data.roleData.VIPLevel]);
        }

        data.VIPReLifeNum = viprelife;
        data.UseVipReLifeNum = nVipReLifeNum;
        // A zero count becomes 1, so the first tick brings it to 0 and relifes. This value
        // overwrites the TimeCount set above.
        if (nSec == 0)
        {
            nSec = 1;
        }

        data.TimeCount = nSec;
        data.curTime = curTime;
        RefreshStaticUI();
    }

    /// <summary>
    /// Three layouts. PKKing uses the watch and relife buttons, BaBieTa uses a shifted main body,
    /// and every other scene uses the state buttons, the death type and the relife cost. All three
    /// start the main timer.
    /// </summary>
    private void RefreshUI()
    {
        m_ShengYuanBtn.gameObject.SetActive(data.shengYuanNum >= maxShengYuanNum &&
                                            Global.GetMapSceneUIClass() == SceneUIClasses.Normal);
        PlayAnim();
        var sceneUI = Global.GetMapSceneUIClass();
        // In PKKing both bodies show and the in-place button is relabelled to keep watching, with
        // its cost label hidden.
        if (sceneUI == SceneUIClasses.PKKing)
        {
            m_MainBody.SetActive(true);
            m_WaitBody.SetActive(true);
            m_FuHuo3.SetActive(false);
            m_ShengYuanParent.SetActive(false);
            StartHeart();
            m_YuanDiFuhuo.Text = TMLocalization.Get("STR_JIXUGUANZHAN5162"); //继续观战
            m_yuandiLab.gameObject.SetActive(false);
            m_HuiChenFuhuo.Text = TMLocalization.Get("STR_HUICHENGFUHUO3543");
        }

        else if (sceneUI == SceneUIClasses.BaBieTa)
        {
            // BaBieTa moves the main body to x 250 and hides the wait body and the ShengYuan area.
            m_MainBody.SetActive(true);
            m_MainBody.transform.localPosition = new Vector3(250, 0, 0);
            m_WaitBody.SetActive(false);
            m_FuHuo3.SetActive(false);
            m_ShengYuanParent.SetActive(false);
            StartHeart();
            m_yuandiLab.gameObject.SetActive(false);
            m_HuiChenFuhuo.Text = TMLocalization.Get("STR_HUICHENGFUHUO3543");
        }
        else
        {
            // curState is Normal here after LoadStaticInfo, so this sets the ShengYuan button
            // before the bodies are set by nType.
            RefreshRelifeUI();
            m_MainBody.SetActive(data.nType == 0 || data.nType == 1 || data.nType == 5);
            m_FuHuo3.SetActive(false);
            m_WaitBody.SetActive(data.nType == 0 || data.nType == 1 || data.nType == 5);
            if (data.nType == 0 || data.nType == 1 ||
                data.nType == 5)
            {
                switch (data.nType)
                {
                    case 0:
                        m_HuiChenFuhuo.Label.text = TMLocalization.Get("STR_ANQUANQUFUHUO5163"); //新手复活点
                        break;
                    case 1:
                        m_HuiChenFuhuo.Label.text = TMLocalization.Get("STR_HUICHENGFUHUO3543"); //回城复活
                        break;
                    case 5:
                        m_HuiChenFuhuo.Label.text = TMLocalization.Get("STR_FUHUODIANFUHUO1089"); //复活点复活
                        break;
                }

                // condition records which payment the in-place label shows: 1 is free VIP uses, 2
                // is items and 3 is currency. Only 3 shows the gold sprite.
                int condition = 0;
                if (Global.Data.roleData.VIPLevel > 0 && data.UseVipReLifeNum < data.VIPReLifeNum)
                {
                    m_yuandiLab.text = string.Format(TMLocalization.Get("STR_GUIZUMIANFEICISHU5164"),
                        data.VIPReLifeNum - data.UseVipReLifeNum, data.VIPReLifeNum);
                    condition = 1;
                }
                else if (GoodsManager.GetTotalGoodsCountByID(Global.Data.AliveGoodsID) >= data.goodsNum)
                {
                    // The item count shown is at least 1, even when goodsNum is 0 or -1.
                    m_yuandiLab.text = string.Format(TMLocalization.Get("STR_XIAOHAOFUHUOSHI5165"),  (data.goodsNum <= 0 ? 1 : data.goodsNum));
                    condition = 2;
                }
                else
                {
                    // Falls back to 10 when the cost is negative, the same rule OnClickYuanDi
                    // applies.
                    int zhanshinum = data == null || data.zhuanShiNum < 0 ? 10 : data.zhuanShiNum;
                    m_YuanDiFuhuo.isEnabled = true;
                    m_yuandiLab.text = zhanshinum.ToString();
                    condition = 3;
                }

                m_GoldSprite.gameObject.SetActive(condition == 3);
                var mapCode = Global.Data.roleData.MapCode;
                // The map code must exist in the SettingMapVO table, because it is indexed
                // directly.
                SettingMapVO mapData = ConfigVO<SettingMapVO>.Instance.GetData()[mapCode];
                int mapType = mapData.RealiveType;
                if (mapType == 0)
                {
                    if (mapCode > 0)
                    {
                        int level = 0, preLevel = 0;
                        ConfigMap.GetMapMinLevelAndZhuanSheng(mapCode, out preLevel, out level);
                    }
                }
            }

            if (data.nType == 6)
                m_ShengYuanParent.SetActive(false);
            // The wait body stays centred while ShengYuan uses remain and moves to x -248 when
            // they run out.
            m_WaitBody.transform.localPosition = data.shengYuanNum < maxShengYuanNum
                ? new Vector3(0, 0, 0)
                : new Vector3(-248, 0, 0);
            StartHeart();
        }
    }

    /// <summary>
    /// Coroutine that runs every half second. It disables both relife buttons and shows the seconds
    /// left of TimeSec counted from data.StartTicks. At 15 seconds it stops the panel's coroutines
    /// and re-enables the buttons.
    /// </summary>
    private System.Collections.IEnumerator TickProc()
    {
        while (true)
        {
            //讀秒
            long ticks = Global.GetCorrectLocalTime();

            if (ticks > data.StartTicks)
            {
                // For example, 6200 ms after StartTicks gives 6 whole seconds, so 15 - 6 = 9 is
                // shown.
                int second = (int) ((ticks - data.StartTicks)/1000);
                if (second >= TimeSec)
                {
                    // Stopping all coroutines on the panel ends this loop, so the enable branch
                    // runs once.
                    aTmUIPanel.StopAllCoroutines();
                    ShowInfoBySec(true, 0);
                }
                else
                {
                    ShowInfoBySec(false, TimeSec - second);
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// isEnable true turns both relife buttons on, clears the number and, for nType 6, starts the
    /// main timer. False turns them off and shows the seconds left with a fixed caption.
    /// </summary>
    private void ShowInfoBySec(bool isEnable, int sec)
    {
        if (isEnable)
        {
            m_YuanDiFuhuo.isEnabled = true;
            m_HuiChenFuhuo.isEnabled = true;
            if (null != m_autoExit)
            {
                m_autoExit.text = string.Empty;
            }

            // Only nType 6 starts the main countdown from here; other types start it in RefreshUI.
            if (data.nType == 6)
                StartHeart();
        }
        else
        {
            m_YuanDiFuhuo.isEnabled = false;
            m_HuiChenFuhuo.isEnabled = false;
            if (null != m_autoExit && sec >= 0)
            {
                m_autoExit.text = sec.ToString();
                m_autoExitLabel.text = TMLocalization.Get("STR_DAOJISHIJIESHUHOU5166");
            }
        }
    }

    /// <summary>
    /// Loads the full configured ShengYuan time and enters ShengYuan, which shows the cancel button
    /// and starts the help timer.
    /// </summary>
    public void HandleShengYuanBack()
    {
        data.shengYuanTime = shengYuanTime;
        curState = RelifeState.ShengYuan;
        RefreshRelifeUI();
    }

    /// <summary>
    /// Stores the helper's name before the refresh, because the FuHuo caption reads data.helpname.
    /// </summary>
    public void HandShengYuanSuccessBack(string roleName)
    {
        data.helpname = roleName;
        curState = RelifeState.FuHuo;
        RefreshRelifeUI();
    }

    /// <summary>
    /// Posts a cancel notice to chat channel 3, using the same bracket replacement as the request,
    /// then returns to Normal1. Normal1 stops the help timer and resumes the main countdown.
    /// </summary>
    public void CancelShengYuanBack()
    {
        string str = TMTools.GetString(Global.Data.RoleName, TMLocalization.Get("STR_QUXIAOLIAOSHENGYUAN5167"), "｛-｝");

        str = Global.ReplaceFilterFileds(str);
        str = Global.StringReplaceAll(str, "【", "『");
        str = Global.StringReplaceAll(str, "】", "』");

        GameInstance.Game.SpriteSendChat(3,
            Global.FormatRoleName(Global.Data.roleData),
            string.Empty,
            str, ChatType.TextOrSymbol, ChatMsgState.ChatMsgStateNormal, string.Empty, 0);
        curState = RelifeState.Normal1;
        RefreshRelifeUI();
    }

    #endregion
}
