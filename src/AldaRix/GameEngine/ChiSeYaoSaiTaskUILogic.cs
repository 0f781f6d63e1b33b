/*
 * Drives the on-screen panel for a timed arena or battle scene: a countdown to the scene's end
 * time, a state caption, a remaining-player title, up to five ranking rows and fire-stage
 * warnings. Server notifications reach NotifySceneTimeInfo and NotifySceneMsg, which set
 * StartTicks, EndTicks and SceneState. Update calls TickProc roughly once per second; TickProc
 * redraws the countdown, calls OnTimeOut after expiry and passes the time to TimerProcForScene,
 * which shows the warnings. The warning window is computed by the PKCurrentState setter from
 * config rows that GetPKAreaXML loads. Setters that write widgets need InitializeComponent to have
 * run first, and HuoYanTime should be set before PKCurrentState because that setter reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;


namespace AldaRix.GameEngine
{
    public class ChiSeYaoSaiTaskUILogic : TMUIBase
    {
        /// <summary>
        /// Node names looked up in the loaded prefab by InitializeComponent; each must match a node
        /// name exactly.
        /// </summary>
        private const string Btn_Leave = "Btn_Leave";
        private const string LblTimeTic = "LblTimeTic";
        private const string LblState = "LblState";

        private const string TimePanel = "TimePanel";
        private const string InfoPanel = "InfoPanel";
        private const string CloseButton = "CloseButton"; //信息面板开关按钮

        private const string Btn_GuanZhanLeave = "Btn_GuanZhanLeave";
        private const string TopGuanZhan = "TopGuanZhan";

        private const string YuJingImg = "YuJingTexture";//火焰页河报警效果

        private const string WarningPanel = "WarningPanel";//截至火焰的倒计时
        private const string WarningLabel = "WarningLabel";//截至火焰的倒计时

        /// <summary>
        /// Exactly five ranking rows exist, and ShowRankItem indexes them by list position, so at
        /// most five entries can be shown.
        /// </summary>
        private const string RankItem1 = "RankItem1";
        private const string RankItem2 = "RankItem2";
        private const string RankItem3 = "RankItem3";
        private const string RankItem4 = "RankItem4";
        private const string RankItem5 = "RankItem5";

        /// <summary>
        /// JiFenLabel, NameLabel and occSpr are looked up again inside each ranking row with
        /// GetLabel or GetNetImage and a parent, so every row prefab needs children with these
        /// names.
        /// </summary>
        private const string TittleLabel = "TittleLabel";
        private const string RankLabel = "RankLabel";
        private const string NameLabel = "NameLabel";
        private const string JiFenLabel = "JiFenLabel";
        private const string occSpr = "occSpr";
        private const string MyDeFenLabel = "MyDeFenLabel";

        TMButton m_Btn_Leave = null;
        UILabel m_LblTimeTic = null;
        UILabel m_LblState = null;

        UILabel m_Lbl_ThirdInfo1 = null;
        UILabel m_Lbl_ThirdInfo2 = null;
        UILabel m_Lbl_ThirdInfo3 = null;

        GameObject m_TimePanel = null;
        GameObject m_InfoPanel = null;
        UISprite m_CloseButton = null;

        TMButton m_Btn_GuanZhanLeave = null;
        GameObject m_TopGuanZhan = null;
        ShowNetImage m_YuJingImg = null;

        GameObject m_WarningPanel = null;
        UILabel m_WarningLabel = null;

        UILabel m_TittleLabel = null;
        UILabel m_MyDeFenLabel = null;

        /// <summary>
        /// True while the info panel is expanded; each click on m_CloseButton flips it and moves
        /// the panel.
        /// </summary>
        private bool IsShowInfo = true;
        /// <summary>
        /// Millisecond timestamps on the same clock as Global.GetCorrectLocalTime; TickProc counts
        /// down to EndTicks, and when both are zero there is no countdown and OnTimeOut is not
        /// called.
        /// </summary>
        public long StartTicks = 0;
        public long EndTicks = 0;
        
        private int _RemainPlayer = 0;
        private int _SelfScore = 0;
        /// <summary>
        /// Absolute millisecond time at which the next fire stage starts; the warning countdown in
        /// TimerProcForScene runs toward it.
        /// </summary>
        private long m_HuoYanTime = 0;
        private string _HuoYanHurt = string.Empty;

        /// <summary>
        /// Starts at -2 so the first assignment of any stage, even -1 or 0, passes the change check
        /// in the setter and runs the lazy loading there.
        /// </summary>
        private int m_PKCurrentState = -2;

        /// <summary>
        /// Parallel lists with one entry per fire config row; the same index belongs to the same
        /// stage, and they are filled once by GetPKAreaXML.
        /// </summary>
        List<float> PKFireHurt = new List<float>();
        List<int> PKSafetyTime = new List<int>();
        List<Vector4> PKSafetyArea = new List<Vector4>();
        List<string> WarningStrs = new List<string>();
        List<int> WarningTimes = new List<int>();
        private int PKInSafetyState = 0;
        private int YujingTime = 0;
        /// <summary>
        /// Millisecond time at which the warning window opens; 0 means no window, and
        /// TimerProcForScene requires a value above 0.
        /// </summary>
        private long YujingTimeState = 0;
        private GameObject PKFireEffect_1 = null;
        private GameObject PKFireEffect_2 = null;
        private GameObject PKFireEffect_3 = null;
        private GameObject PKFireEffect_4 = null;
        private int PKRoleX = 0;
        private int PKRoleY = 0;

        /// <summary>
        /// The cached scene class and map code let EnterMapScene return early when it is called
        /// again for the same map.
        /// </summary>
        private SceneUIClasses _SceneUIClass = SceneUIClasses.NoView;
        private int CurrentMapCode = -1;
        private SceneStates _SceneState = SceneStates.None;
        private List<GameObject> RankObjList = new List<GameObject>();
        /// <summary>
        /// The setter also rewrites the title label, so it must not run before InitializeComponent
        /// has assigned m_TittleLabel.
        /// </summary>
        public int RemainPlayer
        {
            get
            {
                return _RemainPlayer;
            }
            set
            {
                _RemainPlayer = value;
                m_TittleLabel.text = DalbeNo.GetStringByLocalization("STR_SHENGYUWANJIA") + _RemainPlayer.ToString();
            }
        }

        public int SelfScore
        {
            get
            {
                return _SelfScore;
            }
            set
            {
                _SelfScore = value;
            }
        }
        /// <summary>
        /// Setting a new fire time hides the warning panel so that a countdown for the previous
        /// stage does not stay on screen.
        /// </summary>
        public long HuoYanTime
        {
            get
            {
                return m_HuoYanTime;
            }
            set
            {
                m_HuoYanTime = value;
                m_WarningPanel.SetActive(false);
            }
        }

        /// <summary>
        /// Work runs only when the stage actually changes. Example: HuoYanTime = T and value 0 with
        /// PKSafetyTime[1] = 60 gives YujingTimeState = T - 60000, so warnings begin 60 s before
        /// the fire. A value of v in 0..2 reads PKSafetyTime[v+1], so the config needs at least v+2
        /// rows.
        /// </summary>
        public int PKCurrentState
        {
            get
            {
                return m_PKCurrentState;
            }
            set
            {
                if (m_PKCurrentState != value)
                {
                    if (PKFireHurt.Count == 0)
                    {
                        GetPKAreaXML();
                    }
                    if (PKFireEffect_1 == null)
                    {
                        // The scene object is searched only while PKFireEffect_1 is still null, so
                        // a failed search is repeated on the next stage change.
                        GameObject SceneNonBarrier = GameObject.Find("Non-Barrier");
                        if (SceneNonBarrier != null)
                        {
                            // Child KaoHuo_03 belongs to stage 1, KaoHuo_02 to stage 2 and
                            // KaoHuo_01 to stage 3.
                            if (SceneNonBarrier.transform.FindChild("KaoHuo_03").gameObject != null)
                            {
                                PKFireEffect_1 = SceneNonBarrier.transform.FindChild("KaoHuo_03").gameObject;
                            }
                            if (SceneNonBarrier.transform.FindChild("KaoHuo_02").gameObject != null)
                            {
                                PKFireEffect_2 = SceneNonBarrier.transform.FindChild("KaoHuo_02").gameObject;
                            }
                            if (SceneNonBarrier.transform.FindChild("KaoHuo_01").gameObject != null)
                            {
                                PKFireEffect_3 = SceneNonBarrier.transform.FindChild("KaoHuo_01").gameObject;
                            }
                        }
                    }
                    // Stage 3 and negative stages leave YujingTimeState at its previous value.
                    if (value!=3&&value >= 0)
                    {
                        YujingTimeState = m_HuoYanTime - PKSafetyTime[value+1] * 1000;
                    }
                    // Each stage switches on only its own effect and nothing here switches effects
                    // off, so earlier fires stay visible as stages advance.
                    if (value >= 1)
                    {
                        if (PKFireEffect_1 != null&&value==1)
                        {
                            PKFireEffect_1.SetActive(true);
                        }
                        if (PKFireEffect_2 != null && value == 2)
                        {
                            PKFireEffect_2.SetActive(true);
                        }
                        if (PKFireEffect_3 != null && value == 3)
                        {
                            PKFireEffect_3.SetActive(true);
                        }
                    }
                }
                m_PKCurrentState = value;
            }
        }

        /// <summary>
        /// Reads every ArenaBattleFireVO row into the parallel lists. Safety must hold four
        /// comma-separated integers; "10,20,30,40" becomes Vector4(10,20,30,40). If the source is
        /// null the lists stay empty and the Count == 0 checks in callers trigger a reload later.
        /// </summary>
        private void GetPKAreaXML()
        {
            ListView<ArenaBattleFireVO> _SDModelSources = ArenaBattleFireVO.GetAllData();
            if (_SDModelSources == null)
            {
                return;
            }

            for (int i = 0; i < _SDModelSources.Count; i++)
            {
                PKFireHurt.Add(_SDModelSources[i].Hurt);
                PKSafetyTime.Add(_SDModelSources[i].YuJingTime);
				string SafetyStr = _SDModelSources[i].Safety;
                Vector4 SafetyV4 = new Vector4(Global.SafeConvertToInt32(SafetyStr.Split(',')[0]),
                                               Global.SafeConvertToInt32(SafetyStr.Split(',')[1]),
                                               Global.SafeConvertToInt32(SafetyStr.Split(',')[2]),
                                               Global.SafeConvertToInt32(SafetyStr.Split(',')[3]));
                PKSafetyArea.Add(SafetyV4);
                WarningTimes.Add(_SDModelSources[i].YuJingTimePre);
				WarningStrs.Add(_SDModelSources[i].YuJingStr);
            }
        }

		public override E_UIWindows_Type UIWinowsType()
		{
			return E_UIWindows_Type.E_UIWindows_ChiSeYaoSaiRaskUILogic;
		}

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
        }

        /// <summary>
        /// An open window is closed first so the prefab is loaded again from scratch; the widget
        /// fields are then assigned in InitializeComponent.
        /// </summary>
        public override void Open()
        {
            if (isOpen())
            {
                Close();
            }

            base.Open();
            LoadUIByPath(UIConst.UI_ACTIVITY_CHISEYAOSAITASKUI_PATH);
            OpenForm();
        }

        /// <summary>
        /// Stopping the panel's coroutines cancels any pending ShowYuJing, so its delayed hide does
        /// not run after the window closes.
        /// </summary>
        public override void Close()
        {
            if (aTmUIPanel != null)
            {
                aTmUIPanel.StopAllCoroutines();
            }
            base.Close();
        }

        /// <summary>
        /// A failed load closes the window. Both leave buttons ask for confirmation while
        /// SceneState is before Clear and leave at once afterwards, using the same
        /// SpriteRunNPCScript call as OnTimeOut. The collapse button shifts the info panel and
        /// swaps the button sprite. Setting SceneState to FuBen writes the caption, and the normal
        /// leave button starts out shown while the spectator one is hidden.
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            if (!bSuccess)
            {
                Close();
                return;
            }

            m_Btn_Leave = GetTMButton(Btn_Leave);
            m_LblTimeTic = GetLabel(LblTimeTic);
            m_LblState = GetLabel(LblState);

            m_TimePanel = GetGameObject(TimePanel);
            m_InfoPanel = GetGameObject(InfoPanel);
            m_CloseButton = GetSprite(CloseButton);

            m_Btn_GuanZhanLeave = GetTMButton(Btn_GuanZhanLeave);
            m_TopGuanZhan = GetGameObject(TopGuanZhan);
            m_YuJingImg = GetNetImage(YuJingImg);
            m_WarningPanel = GetGameObject(WarningPanel);
            m_WarningLabel = GetLabel(WarningLabel);

            m_TittleLabel = GetLabel(TittleLabel);
            RankObjList.Add(GetGameObject(RankItem1));
            RankObjList.Add(GetGameObject(RankItem2));
            RankObjList.Add(GetGameObject(RankItem3));
            RankObjList.Add(GetGameObject(RankItem4));
            RankObjList.Add(GetGameObject(RankItem5));
            m_MyDeFenLabel = GetLabel(MyDeFenLabel);

            m_Btn_Leave.MouseLeftButtonUp = (GameObject s) =>
                {
                    if (SceneState < SceneStates.Clear)
                    {
                        DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"), (GameObject sv) =>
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
            m_Btn_GuanZhanLeave.MouseLeftButtonUp = (GameObject s) =>
                {
                    if (SceneState < SceneStates.Clear)
                    {
                        DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"), (GameObject sv) =>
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

            UIEventListener.Get(m_CloseButton.gameObject).onClick = (GameObject s) =>
                {
                    if (IsShowInfo)
                    {
                        m_InfoPanel.transform.localPosition = new Vector3(-322 + 57, 0, 0);
                        m_CloseButton.transform.localPosition = new Vector3(126 + 57, 167, 0);
                        m_CloseButton.transform.localRotation = new Quaternion(0, 0, 0, 0);
                        m_CloseButton.spriteName = "XinXiShouQi";
                        m_CloseButton.MakePixelPerfect();
                        IsShowInfo = !IsShowInfo;
                    }
                    else
                    {
                        m_InfoPanel.transform.localPosition = new Vector3(0, 0, 0);
                        m_CloseButton.transform.localPosition = new Vector3(116 + 57, 167, 0);
                        m_CloseButton.transform.localRotation = new Quaternion(0, 0, 0, 0);
                        m_CloseButton.spriteName = "ZuoCe_HuiLa";
                        m_CloseButton.MakePixelPerfect();
                        IsShowInfo = !IsShowInfo;
                    }
                };

            m_TimePanel.SetActive(true);
            m_InfoPanel.SetActive(true);

            SceneState = SceneStates.FuBen;
            m_Btn_GuanZhanLeave.gameObject.SetActive(false);
            m_Btn_Leave.gameObject.SetActive(true);
            m_TopGuanZhan.gameObject.SetActive(false);
            m_TittleLabel.text = DalbeNo.GetStringByLocalization("STR_SHENGYUWANJIA") + _RemainPlayer.ToString();
            NetAtlasManagerEx.SetMeshTextureInChildren(m_YuJingImg.gameObject, "Text", "_MainTex");
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {

        }

        /// <summary>
        /// Switches to spectator layout: swaps which leave button is visible, shows the spectator
        /// top bar and hides the warning image and the hint queue.
        /// </summary>
        public void SetGuanZhanUI()
        {
            m_Btn_GuanZhanLeave.gameObject.SetActive(true);
            m_Btn_Leave.gameObject.SetActive(false);
            m_TopGuanZhan.gameObject.SetActive(true);
            m_YuJingImg.gameObject.SetActive(false);
            GameUIFrameLogic.GetInstance().m_HintQueueUILogic.bSetVisible = false;
        }


        /// <summary>
        /// Holds the full countdown text, including its colour prefix and closing tag.
        /// </summary>
        public string FubenEndTime
        {
            get
            {
                return m_LblTimeTic.text;
            }
            set
            {
                m_LblTimeTic.text = value;
            }
        }

        /// <summary>
        /// Seconds accumulated since the last tick. The frame that reaches 1.0 does not add its own
        /// delta, so with 0.4 s frames tmp reaches 1.2 on the third frame and TickProc runs on the
        /// fourth.
        /// </summary>
        float tmp = 0;
        public override void Update(float deltaTime)
        {
            if (tmp >= 1.0f)
            {
                tmp = 0;
                TickProc();
            }
            else
            {
                tmp += deltaTime;
            }
        }

        private void TickProc()
        {
            var t_Ticks = Global.GetCorrectLocalTime();

            if (t_Ticks < EndTicks)
            {
                // Integer division floors, so 5999 ms remaining shows as 5 s.
                var t_Secs = (EndTicks - t_Ticks) / 1000;
                String t_Str;
                // Below one hour the text is minutes:seconds, otherwise hours:minutes:seconds.
                if (t_Secs < 3600)
                {
                    t_Str = UIHelper.FormatSecsMS(t_Secs, "00:00");
                }
                else
                {
                    t_Str = UIHelper.FormatSecs2(t_Secs, "01:00:00");
                }

                // Under 60 seconds the text uses the red prefix; "[-]" closes the NGUI colour tag
                // that the prefix opens.
                FubenEndTime = (t_Secs >= 60 ? UIConst.NewUI_Str_C : UIConst.NewUI_Str_Red) + t_Str + "[-]";

                // The three-second countdown effect is started only during the Task state.
                if (t_Secs == 3)
                {
                    if (SceneState == SceneStates.Task)
                    {
                        SystemHelpPart.Countdown(3, (object s0, EventArgs e0) =>
                        {
                        }, true);
                    }
                }

            }
            else if (EndTicks > StartTicks)
            {
                FubenEndTime = UIConst.NewUI_Str_Red + "00:00[-]";

                OnTimeOut();
            }

            // Fire warnings are checked on every tick, whether or not a scene countdown is
            // running.
            TimerProcForScene(t_Ticks);
        }

        private void TimerProcForScene(long ticks)
        {
            // Fire warnings apply only to the PKKing scene class.
            if (_SceneUIClass == SceneUIClasses.PKKing)
            {
                // Active only between the window start and the fire time itself.
                if (YujingTimeState > 0 && ticks >= YujingTimeState && ticks <= m_HuoYanTime)
                {
                    // Whole seconds left before the fire, floored.
                    YujingTime = (int)((m_HuoYanTime - ticks) / 1000);
                    // At 3 s the warning image is shown and hidden 2 s later; at 30 s and 20 s the
                    // warning panel flashes with the stage text formatted with the seconds left,
                    // or an empty text if the stage has no entry.
                    if (YujingTime == 3)
                    {
                        m_YuJingImg.gameObject.SetActive(true);
                        aTmUIPanel.StartCoroutine(ShowYuJing(1));
                    }
                    else if (YujingTime == 30)
                    {
                        //加场景提示
                        m_WarningPanel.SetActive(true);
                        m_WarningLabel.text = string.Format(m_PKCurrentState < 0 || WarningStrs.Count <= m_PKCurrentState ? string.Empty : WarningStrs[m_PKCurrentState], YujingTime.ToString());
                        aTmUIPanel.StartCoroutine(ShowYuJing(2));
                    }
                    else if (YujingTime == 20)
                    {
                        //加场景提示
                        m_WarningPanel.SetActive(true);
                        m_WarningLabel.text = string.Format(m_PKCurrentState < 0 || WarningStrs.Count <= m_PKCurrentState ? string.Empty : WarningStrs[m_PKCurrentState], YujingTime.ToString());
                        aTmUIPanel.StartCoroutine(ShowYuJing(2));
                    }


                    // Inside the stage's configured lead time the panel stays up and is refreshed
                    // every tick. Example: WarningTimes[0] = 10 and 7 s left shows WarningStrs[0]
                    // formatted with 7.
                    if (YujingTime > 0 && WarningTimes != null && WarningTimes.Count > 0 && m_PKCurrentState >= 0 && WarningTimes.Count > m_PKCurrentState && YujingTime <= WarningTimes[m_PKCurrentState])
                    {
                        m_WarningPanel.SetActive(true);
                        m_WarningLabel.text = string.Format(WarningStrs[m_PKCurrentState], YujingTime.ToString());
                    }

                    // The panel is hidden once the fire time is reached.
                    if (YujingTime <= 0)
                    {
                        m_WarningPanel.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the scene is in Clear and the map has a UI class: a dead role revives at
        /// its original point, and a living one runs the same leave script as the leave buttons.
        /// </summary>
        public void OnTimeOut(int i = 0)
        {
            if (_SceneState == SceneStates.Clear && Global.GetMapSceneUIClass() != SceneUIClasses.NoView)
            {
                if (Global.Data.roleData.LifeV <= 0)
                {
                    Global.Data.GameScene.RelifeOnOriginalPoint();
                }
                else
                {
                    GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                }
            }
        }

        /// <summary>
        /// Enter gets its own caption, every other named state shares the leaving caption, None
        /// leaves the label unchanged and unknown values clear it.
        /// </summary>
        public SceneStates SceneState
        {
            get
            {
                return _SceneState;
            }
            set
            {
                _SceneState = value;
                switch (_SceneState)
                {
                    case SceneStates.None:
                        break;
                    case SceneStates.Enter:
                        m_LblState.text = TMLocalization.Get("STR_RUCHANGSHIJIAN3586");
                        break;
                    case SceneStates.FuBen:
                        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                        break;
                    case SceneStates.Task:
                        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                        break;
                    case SceneStates.Clear:
                        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                        break;
                    case SceneStates.Next:
                        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                        break;
                    case SceneStates.Remain:
                        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                        break;
                    default:
                        m_LblState.text = string.Empty;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns early when both the map code and the scene class are unchanged. Otherwise it
        /// resets the warning state and loads the config if needed. Stale times are cleared: with
        /// now = 10000, Start = 5000 and End = 8000 both become 0, so TickProc's expiry branch no
        /// longer calls OnTimeOut on the new map.
        /// </summary>
        public void EnterMapScene()
        {
            var t_SceneMapClass = Global.GetMapSceneUIClass();
            if (CurrentMapCode == Global.Data.roleData.MapCode
                && _SceneUIClass == t_SceneMapClass)
                return;

            CurrentMapCode = Global.Data.roleData.MapCode;
            _SceneUIClass = t_SceneMapClass;

            m_Btn_Leave.isEnabled = true;

            PKInSafetyState = 0;
            YujingTimeState = 0;
            if (PKFireHurt.Count == 0)
            {
                GetPKAreaXML();
            }

            var t_Ticks = Global.GetCorrectLocalTime();
            if (t_Ticks > EndTicks && t_Ticks > StartTicks + 1000)
            {
                StartTicks = 0;
                EndTicks = 0;
            }
        }

        public void InitPartData()
        {
            EnterMapScene();
            RefreshSceneScoreInfo();
        }

        public void RefreshSceneScoreInfo()
        {
        }

        /// <summary>
        /// Only positive values overwrite the stored times; the casts drop any fractional
        /// milliseconds.
        /// </summary>
        public void NotifySceneTimeInfo(SceneStates sceneState, double startTicks, double endTicks)
        {
            if (startTicks > 0)
            {
                StartTicks = (long) startTicks;
            }
            if (endTicks > 0)
            {
                EndTicks = (long) endTicks;
            }

            SceneState = sceneState;
        }

        /// <summary>
        /// Unless ignore is set, messages are dropped outside PKKing, Battle and Demon scenes. The
        /// countdown restarts from now, so leftSecs = 90 gives EndTicks = StartTicks + 90000. A
        /// changed map code runs EnterMapScene before the state is updated.
        /// </summary>
        public void NotifySceneMsg(int type, int leftSecs,bool ignore = false)
        {
            if (!ignore)
            {
                var t_SceneUIClass = Global.GetMapSceneUIClass();
                if (t_SceneUIClass != SceneUIClasses.PKKing
                    && t_SceneUIClass != SceneUIClasses.Battle
                    && t_SceneUIClass != SceneUIClasses.Demon)
                {
                    return;
                }
            }

            StartTicks = Global.GetCorrectLocalTime();
            EndTicks = StartTicks + leftSecs*1000;
            if (CurrentMapCode != Global.Data.roleData.MapCode)
            {
                EnterMapScene();
            }

            switch ((BattleStates) type)
            {
                case BattleStates.WaitingFight:
                    SceneState = SceneStates.Enter;
                    break;
                case BattleStates.StartFight:
                    SceneState = SceneStates.Task;
                    // The start hint is shown with 3 as its last argument.
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_BAIRENDUIZHANSHENGZHE274"),3);
                    break;
                case BattleStates.EndFight:
                    SceneState = SceneStates.Clear;
                    break;
                case BattleStates.ClearBattle:
                    SceneState = SceneStates.Clear;
                    break;
            }


            // In battle maps and PKKing scenes the raw type is also passed to BattleSceneState,
            // which can set SceneState a second time and update the battle flags.
            if (Global.IsBattleMap()
                || _SceneUIClass == SceneUIClasses.PKKing
                )
            {
                BattleSceneState(type);
            }
        }

        /// <summary>
        /// Type 1 changes nothing, 2 sets Enter, 3 sets Task and raises the arena or battle flag
        /// for the current map, and 4 or 5 clear both flags and set Clear.
        /// </summary>
        private void BattleSceneState(int type)
        {
            if (type == 1)
            {
                //报名成功
            }
            else if (type == 2)
            {
                //等待战斗
                SceneState = SceneStates.Enter;
            }
            else if (type == 3)
            {
                if (Global.IsInArenaBattleMap())
                {
                    Global.Data.IsArenaBattling = true;
                }
                else if (Global.IsBattleMap())
                {
                    Global.Data.IsYanHuangBattling = true;
                }
                //战斗中
                SceneState = SceneStates.Task;
            }
            else if (type == 4 || type == 5)
            {
                Global.Data.IsArenaBattling = false;
                Global.Data.IsYanHuangBattling = false;
                //战斗结束
                SceneState = SceneStates.Clear;
            }

            RefreshSceneScoreInfo();
        }
        /// <summary>
        /// Closes the result window if it is open. When the game is playing, it builds a payload
        /// from the role ID with the ":" separator helper and sends it with CMD_SPR_FUBEN_PATH.
        /// </summary>
        public void JieSuanLeftBtnCallBack(int i)
        {
            CopyJieSuanUILogic t_Logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
            if (t_Logic != null && t_Logic.isOpen())
            {
                t_Logic.Close();
            }
            if (!Global.Data.PlayGame)
            {
                return;
            }

            string ScenePath = string.Empty;
            ScenePath = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID);

            GameInstance.Game.GameClient.SendData(TCPOutPacket.MakeTCPOutPacket(GameInstance.Game.GameClient.OutPacketPool, ScenePath, (int)TCPGameServerCmds.CMD_SPR_FUBEN_PATH));
        }
        /// <summary>
        /// Closes the result window, then revives a dead role or runs the leave script for a living
        /// one, and closes this window as well.
        /// </summary>
        public void JieSuanRightBtnCallBack(int o)
        {
            CopyJieSuanUILogic t_Logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
            if (t_Logic != null && t_Logic.isOpen())
            {
                t_Logic.Close();
            }
            if (Global.Data.roleData.LifeV <= 0)
            {
                Global.Data.GameScene.RelifeOnOriginalPoint();
            }
            else
            {
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            }
            Close();
        }
        /// <summary>
        /// Waits 2 s on the panel's coroutine runner, then hides the warning image for index 1 and
        /// the warning panel for any other index.
        /// </summary>
        private IEnumerator ShowYuJing(int index)
        {
            yield return new WaitForSeconds(2);
            if (index == 1)
            {
                m_YuJingImg.gameObject.SetActive(false);
            }
            else
            {
                m_WarningPanel.SetActive(false);
            }
        }

        /// <summary>
        /// Row i shows RankList[i], so the list must not be longer than the five rows. Null entries
        /// are skipped and their row keeps its old content, and a name is only written when it is
        /// non-empty. The player's own row is coloured 0x3eb431 and others 0xfff1d4. Rows past the
        /// list are hidden: 3 entries hide rows 4 and 5.
        /// </summary>
        public void ShowRankItem(ArenaBattleRankList data)
        {
            for (int i = 0; i < data.RankList.Count; i++)
            {
                if (data.RankList[i] ==null)
                {
                    continue;
                }
                if (data.RankList[i].RoleId == Global.Data.roleData.RoleID)
                {
                    m_MyDeFenLabel.text = string.Format(TMLocalization.Get("STR_WODEJIFEN5041"), data.RankList[i].Score);
                }

                if (!RankObjList[i].activeSelf)
                {
                    RankObjList[i].SetActive(true);
                }
                UILabel t_Label = GetLabel(JiFenLabel, RankObjList[i]);
                if (t_Label != null)
                {
                    t_Label.text = data.RankList[i].Score.ToString();
                    if (data.RankList[i].RoleId == Global.Data.RoleID)
                    {
                        t_Label.color = DalbeNo.HexToColorEx(0x3eb431u);
                    }
                    else
                    {
                        t_Label.color = DalbeNo.HexToColorEx(0xfff1d4u);
                    }
                }

                UILabel t_Label1 = GetLabel(NameLabel, RankObjList[i]);
                if (t_Label1 != null)
                {
                    if (!string.IsNullOrEmpty(data.RankList[i].RoleName))
                    {
                        t_Label1.text = data.RankList[i].RoleName;
                    }

                    if (data.RankList[i].RoleId == Global.Data.RoleID)
                    {
                        t_Label1.color = DalbeNo.HexToColorEx(0x3eb431u);
                    }
                    else
                    {
                        t_Label1.color = DalbeNo.HexToColorEx(0xfff1d4u);
                    }
                }

                //显示职业图标
                ShowNetImage t_NetImage = GetNetImage(occSpr, RankObjList[i]);
                if (t_NetImage != null)
                {
                    t_NetImage.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(data.RankList[i].Occupation, data.RankList[i].ZhuanZhiLv));
                }
            }

            // Overwrites any own score written in the loop, so MyScore is the value that stays
            // shown.
            m_MyDeFenLabel.text = string.Format(TMLocalization.Get("STR_WODEJIFEN5041"), data.MyScore);

            for (int i = data.RankList.Count; i < RankObjList.Count; i++)
            {
                RankObjList[i].SetActive(false);
            }
        }
    }
}
