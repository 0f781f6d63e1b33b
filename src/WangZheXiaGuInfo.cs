/*
 * A heads-up window for a two-side battle map. It loads its layout and binds named widgets, then
 * fills the target panel from the first monster in the current map's Monsters.xml, and queries the
 * server when opened. SceneInit, SetTimeToBegin and SetData push battle state in from outside.
 * Update turns frame time into one-second ticks that run both countdowns, show hints, fire
 * TimeToStart once the pre-start countdown ends and leave the map when state 4 runs out. The
 * counters and flags below are shared by these paths, and Close resets most of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Mellalia.Contract;
using AldaRix.Common;
using Server.Protocol;
using Server.Data;
using Server.Tools;
using AldaRix.UIEngine;
using AldaRix.Drawing;
using Mellalia.Xml;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 王者峡谷信息
/// </summary>
public class WangZheXiaGuInfo : TMUIBase
{
    /// <summary>
    /// These names are looked up as child objects of the loaded layout in InitializeComponent, so
    /// each must match an object in that layout.
    /// </summary>
    protected const string n_Btn_Leave = "Btn_Leave";
    protected const string n_Btn_Close = "Btn_Close";
    protected const string n_Btn_Open = "Btn_Open";
    protected const string n_Lbl_Title = "Lbl_Title";
    protected const string n_Lbl_JiFen1 = "Lbl_JiFen1";
    protected const string n_Lbl_JiFen2 = "Lbl_JiFen2";
    protected const string n_WallNumLb1 = "WallNumLb1";
    protected const string n_ScoreLb1 = "ScoreLb1";
    protected const string n_progress1 = "progress1";
    protected const string n_WallNumLb2 = "WallNumLb2";
    protected const string n_Lbl_MyJiFen = "Lbl_MyJiFen";
    protected const string n_LblTimeTic = "LblTimeTic";
    protected const string n_LblState = "LblState";
    protected const string n_TimeLb = "TimeLb";
    protected const string n_ScoreLb2 = "ScoreLb2";
    protected const string n_progress2 = "progress2";
    protected const string n_TimePanel = "TimePanel";
    protected const string n_LeftPanel = "LeftPanel";
    protected const string n_PreparePanel = "PreparePanel";
    protected const string n_fg2 = "fg2";
    protected const string n_fg1 = "fg1";
    protected const string n_GuideHintText = "GuideHintText";

    //MapCodeFileList的ID
    public const int BattleMapCode = 8000;

    private static readonly string[] ZHENYING_COLOR = { "2085D2", "9E2D1E" };

    protected TMButton m_Btn_Leave;
    protected TMButton m_Btn_Close;
    protected TMButton m_Btn_Open;
    protected UILabel m_Lbl_Title;
    protected UILabel m_Lbl_JiFen1;
    protected UILabel m_Lbl_JiFen2;
    protected UILabel m_WallNumLb1;
    protected UILabel m_ScoreLb1;
    protected UILabel m_progress1;
    protected UILabel m_WallNumLb2;
    protected UILabel m_Lbl_MyJiFen;
    protected UILabel m_LblTimeTic;
    protected UILabel m_LblState;
    protected UILabel m_ScoreLb2;
    protected UILabel m_progress2;
    protected UILabel m_TimeLb;
    protected GameObject m_TimePanel;
    protected GameObject m_LeftPanel;
    protected GameObject m_PreparePanel;
    /// <summary>
    /// Blood-bar tweeners: fg1 shows the fire side's boss and fg2 the ice side's boss, both
    /// animated through SetDrawRegion.
    /// </summary>
    protected TweenDrawRegion m_fg2;
    protected TweenDrawRegion m_fg1;
    protected GameObject m_GuideHintText;


    #region 第二套UI控件新添字段
    /// <summary>
    /// These are bound by literal names in InitializeComponent ("Info1", "Info12", "Info13" and so
    /// on), not through n_ constants.
    /// </summary>
    protected UILabel m_LeftInfo1;
    protected UILabel m_LeftInfo2;
    protected UILabel m_LeftInfo3;
    protected UILabel m_MonsterName;
    protected UILabel m_LblLeftLife;
    protected UIProgressBar m_ProgressBar;
    protected UILabel m_RoleInfoName1;
    protected UILabel m_RoleInfoVal1;
    protected UILabel m_RoleInfoName2;
    protected UILabel m_RoleInfoVal2;
    protected TweenPosition m_LeftPanelTweenPos;
    #endregion

    protected UILabel[] m_names;

    public int _currentState { get { return CurrentState; } }

    /// <summary>
    /// Holds Side_Count until the first SetData call stores the player's real side.
    /// </summary>
    protected BH_Battle_Side BattleSide = BH_Battle_Side.Side_Count;

    protected class RoleDamageDataMini
    {
        public string roleName = string.Empty;
        public long roleDamage;
    }
    /// <summary>
    /// Created in Open and cleared and nulled in Close, so it is null whenever the window is
    /// closed.
    /// </summary>
    protected DictionaryView<int, RoleDamageDataMini> damageDataDict;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    /// <summary>
    /// If the window is already open it is closed first, so Close's reset runs before the
    /// dictionary is rebuilt, the layout is loaded and the server is queried.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();
        damageDataDict = new DictionaryView<int, RoleDamageDataMini>();
        LoadUIByPath(UIConst.UI_WANGZHEXIAGUINFO_PATH);
        OpenForm();
        RequestServerInfo();
    }

    /// <summary>
    /// Both queries send the player's role id as a string payload.
    /// </summary>
    public virtual void RequestServerInfo()
    {
        SendMessage(TCPGameServerCmds.CMD_SPR_QUERY_WAIT_LOST_TIME,
                    Global.Data.RoleID.ToString());
        SendMessage(TCPGameServerCmds.CMD_SPR_QUERY_BATTLE_INFO,
                    Global.Data.RoleID.ToString());
    }

    #region 操作inforpanel的功能
    private GameObject mInfoPanel;
    /// <summary>
    /// Unity's bool conversion makes this a no-op until InitializeComponent sets mInfoPanel, or
    /// after that object is destroyed.
    /// </summary>
    public void SetInfoPanelVisible(bool flag)
    {
        if (mInfoPanel)
        {
            mInfoPanel.SetActive(flag);
        }
    }

    #endregion

    #region  上、下方人数
    public int SideRoleNum0;
    public int SideRoleNum1;
    #endregion

    /// <summary>
    /// Clearing InitRotation makes the next SetData set the leader's facing again. Zeroing
    /// CurrentTimes and CurrentState stops OneSecHandler from counting or leaving.
    /// </summary>
    public override void Close()
    {
        if (this.damageDataDict != null)
        {
            this.damageDataDict.Clear();
            this.damageDataDict = null;
        }
        this.InitRotation = false;
        this.CurrentTimes = 0;
        this.CurrentState = 0;
        if (null != aTmUIPanel)
            aTmUIPanel.StopAllCoroutines();

        base.Close();
    }

    /// <summary>
    /// On load failure it closes and returns. m_LeftPanel must be bound before its TweenPosition is
    /// read, and mInfoPanel is its parent. Only the first child of the Monsters node is used;
    /// without one, monId stays -1, and the boss name, image and target click handler are skipped.
    /// The click handler clears the leader's locked target and pathfinds to the monster's X,Y with
    /// a kill-monster action. Both counters end at 0, so preparation is the state until the server
    /// says otherwise.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            Close();
            return;
        }

        m_Btn_Leave = GetTMButton(n_Btn_Leave);
        m_Btn_Close = GetTMButton(n_Btn_Close);
        m_Btn_Open = GetTMButton(n_Btn_Open);
        m_Lbl_Title = GetLabel(n_Lbl_Title);
        m_Lbl_JiFen1 = GetLabel(n_Lbl_JiFen1);
        m_Lbl_JiFen2 = GetLabel(n_Lbl_JiFen2);
        m_WallNumLb1 = GetLabel(n_WallNumLb1);
        m_ScoreLb1 = GetLabel(n_ScoreLb1);
        m_progress1 = GetLabel(n_progress1);
        m_WallNumLb2 = GetLabel(n_WallNumLb2);
        m_Lbl_MyJiFen = GetLabel(n_Lbl_MyJiFen);
        m_LblTimeTic = GetLabel(n_LblTimeTic);
        m_LblState = GetLabel(n_LblState);
        m_ScoreLb2 = GetLabel(n_ScoreLb2);
        m_progress2 = GetLabel(n_progress2);
        m_TimeLb = GetLabel(n_TimeLb);
        m_TimePanel = GetGameObject(n_TimePanel);
        m_LeftPanel = GetGameObject(n_LeftPanel);
        m_PreparePanel = GetGameObject(n_PreparePanel);
        m_fg1 = GetUITweener(n_fg1) as TweenDrawRegion;
        m_fg2 = GetUITweener(n_fg2) as TweenDrawRegion;
        m_GuideHintText = GetGameObject(n_GuideHintText);

        //第二套UI控件获取
        this.m_LeftPanelTweenPos = this.m_LeftPanel.GetComponent<TweenPosition>();

        this.m_LeftInfo1 = GetLabel("Info1");
        this.m_LeftInfo2 = GetLabel("Info12");
        this.m_LeftInfo3 = GetLabel("Info13");
        this.m_MonsterName = GetLabel("MonsterName");
        this.m_LblLeftLife = GetLabel("LblLeftLife");
        this.m_ProgressBar = GetUIProgressBar("ProgressBar");
        this.m_RoleInfoName1 = GetLabel("RoleInfoName1");
        this.m_RoleInfoVal1 = GetLabel("RoleInfoVal1");
        this.m_RoleInfoName2 = GetLabel("RoleInfoName2");
        this.m_RoleInfoVal2 = GetLabel("RoleInfoVal2");


        m_Btn_Open.gameObject.SetActive(false);
        m_fg1.oneToZero = false;
        m_fg2.oneToZero = false;

        mInfoPanel = m_LeftPanel.transform.parent.gameObject;

        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.TieXueLuJing)
        {
            GetLabel("TittleLabel").text = TMLocalization.Get("STR_TIEXUELUJING542");
        }
        else if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.DragonBattle)
        {
            GetLabel("TittleLabel").text = TMLocalization.Get("STR_ZHENGZHANLONGBAO5129");
        }

        XElement monstersSettingsXml = ConfigMap.GetGameMapSettingsXml(Global.Data.roleData.MapCode,
                                       StringUtil.substitute("Monsters.xml"));
        var monstersNode = null == monstersSettingsXml ? null : XmlManager.GetXElement(monstersSettingsXml, "Monsters");
        var xmlMonsterXmlNodeList = null == monstersNode ? null : XmlManager.GetXElementList(monstersNode, "*");
        int monId = -1;
        int targetX = 0;
        int targetY = 0;

        if (xmlMonsterXmlNodeList != null && xmlMonsterXmlNodeList.Count > 0)
        {
            var toNode = xmlMonsterXmlNodeList[0];
            monId = XmlManager.GetXElementAttributeInt(toNode, "Code");
            targetX = XmlManager.GetXElementAttributeInt(toNode, "X");
            targetY = XmlManager.GetXElementAttributeInt(toNode, "Y");
        }
        else
        {
            MUDebug.LogError("Monster is NULL");
        }

        if (monId > 0)
        {
            MonsterVO nmon = ConfigMonsters.GetMonsterXmlNodeByID(monId);

            if (null != nmon)
            {
                this.m_LeftInfo1.text = Global.GetLang(TMLocalization.Get("STR_JIBAI281") + nmon.SName + TMLocalization.Get("STR_HUODEHUODONGSHENGLI5131"));

                this.m_MonsterName.text = nmon.SName + " " + nmon.MonsterLevel + TMLocalization.Get("STR_JI477");
                if (TMLocalization.CurLanguage != "zh")
                {
                    this.m_MonsterName.text = nmon.SName + " " + TMLocalization.Get("STR_JI477") + nmon.MonsterLevel;
                }

                ShowNetImage im = GetNetImage("MonsterBg").GetComponent<ShowNetImage>();
                im.ShowImage(PathUtils.GetBossIconString(nmon.PicCode));
            }
            
            UIEventListener.Get(GetGameObject("TieXueTargetCollider")).onClick = go =>
            {
                GetGameObject("YinDao_JianTou").SetActive(false);
                Point p = new Point(targetX, targetY);
                PlayZone.GetInstance().scene.Leader.LockedSpriteID = 0;
                Global.LockedSpriteID = 0;
                Global.Data.GameScene.AttackingMeMonsterID = -1;
                Global.Data.GameScene.AutoFindRoad(Global.Data.roleData.MapCode, p, 0, ExtActionTypes.EXTACTION_KILLMONSTER, -1, true);
            };
        }

        this.m_LeftInfo2.text = TMLocalization.Get("STR_GERENJIFEN285");
        this.m_LeftInfo3.text = TMLocalization.Get("STR_ZHONGSHANGJIBAI282");

        this.m_LblLeftLife.text = "100%";
        this.m_ProgressBar.value = 1;

        m_Lbl_JiFen1.text = TMLocalization.Get("STR_WOFANG1083");
        m_Lbl_JiFen2.text = TMLocalization.Get("STR_DIFANG1082");
        m_Lbl_MyJiFen.text = TMLocalization.Get("STR_WODEDEFEN1052");

        m_Btn_Leave.MouseLeftButtonUp = OnBtn_LeaveClick;
        m_Btn_Close.MouseLeftButtonUp = OnBtn_CloseClick;
        m_Btn_Open.MouseLeftButtonUp = OnBtn_OpenClick;

        m_fg2.GetComponent<UISprite>().spriteName = "HuoDong_BossBlood04_Lan";
        m_fg1.GetComponent<UISprite>().spriteName = "HuoDong_BossBlood04";
        this.GetSprite("FlagImg2").spriteName = "LanFangNvShen";
        this.GetSprite("FlagImg1").spriteName = "HongFangNvShen";

        this.m_fg1.GetComponent<UISprite>().ManualUpdate();
        this.m_fg2.GetComponent<UISprite>().ManualUpdate();
        this.GetSprite("FlagImg1").ManualUpdate();
        this.GetSprite("FlagImg2").ManualUpdate();

        GetGameObject("YinDao_JianTou").SetActive(false);

        m_WallNumLb2.color = NGUIText.ParseColor("31B9FF");
        m_WallNumLb1.color = NGUIText.ParseColor("E24B35");
        m_ScoreLb2.color = NGUIText.ParseColor("31B9FF");
        m_ScoreLb1.color = NGUIText.ParseColor("E24B35");
        m_Lbl_JiFen2.color = NGUIText.ParseColor("31B9FF");
        m_Lbl_JiFen1.color = NGUIText.ParseColor("E24B35");

        CurrentTimes = 0;
        CurrentState = 0;
    }

    /// <summary>
    /// When the task box window is open, its fuBenDelegate toggles this window's info panel, but
    /// only while that window's team panel is hidden.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        TaskBoxMiniUILogic taskMiniUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskBox) as TaskBoxMiniUILogic;
        if (null != taskMiniUI && taskMiniUI.isOpen())
        {
            taskMiniUI.bSetVisible = true;
            taskMiniUI.fuBenDelegate = () =>
            {
                if (mInfoPanel && !taskMiniUI.m_Team.activeSelf)
                {
                    SetInfoPanelVisible(!mInfoPanel.activeSelf);
                }
            };
        }
    }

    /// <summary>
    /// Set by the first SetData so the leader's facing is forced only once per opening.
    /// </summary>
    bool InitRotation = false; //仅设置一次旋转方向

    /// <summary>
    /// sideStr is filled once with the join-red or join-blue text; isShowSide then lets SetData
    /// show that hint a single time.
    /// </summary>
    bool isShowSide = false;
    string sideStr = string.Empty;

    /// <summary>
    /// Seconds remaining at which OneSecHandler shows a hint, except during preparation.
    /// </summary>
    List<int> TimeToHint = new List<int> { 10, 5, 3, 2, 1 };

    protected int CurrentTimes = 0;
    /// <summary>
    /// SceneInit and OneSecHandler also use state 4, a clearing countdown after which the player is
    /// sent out and the window closes.
    /// </summary>
    protected int CurrentState = 0; //当前历程状态 0 准备期 1 进行期 2 结束期
    /// <summary>
    /// -100 marks that TimeToStart has already fired, so reaching 0 triggers it only once. Because
    /// the field starts at 0, the first tick fires TimeToStart unless SetTimeToBegin set a positive
    /// value first.
    /// </summary>
    protected int LeftToBeginSec = 0;

    /// <summary>
    /// Subtracting 1 instead of zeroing carries the remainder: 0.6 + 0.5 = 1.1 fires a tick and
    /// keeps 0.1. Even a long frame yields at most one tick.
    /// </summary>
    float mTime;
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        mTime += deltaTime;
        if (mTime >= 1)
        {
            --mTime;
            this.OneSecHandler();
        }
    }

    /// <summary>
    /// A latch so the fight countdown is started at most once; Close does not reset it.
    /// </summary>
    bool showCountdownToFight = false;
    /// <summary>
    /// Runs once per second. The timer label uses the normal colour at 60 seconds or more and red
    /// below that, so 61→60 stays normal and 60→59 turns red.
    /// </summary>
    private void OneSecHandler()
    {
        if (CurrentTimes > 0)
        {
            --CurrentTimes;
            m_LblTimeTic.text = (CurrentTimes >= 60 ? UIConst.NewUI_Str_C : UIConst.NewUI_Str_Red)
                + UIHelper.FormatSecs1(CurrentTimes, ":") + "[-]";

            // For example, with the server's state 1, hints appear when 10, 5, 3, 2 and 1 seconds
            // remain.
            if (CurrentState != 0 && TimeToHint.Contains(CurrentTimes))
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_BENCHANGZHANCHANGJIANGZAI5134"), CurrentTimes), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
        else if (CurrentState == 4 && CurrentTimes <= 0)
        {
            //离开历程
            GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            this.Close();
        }

        // Starting from 1, this tick shows 0 and checks the fight countdown. The next tick finds 0
        // ≠ -100, sets the mark and calls TimeToStart.
        if (LeftToBeginSec > 0)
        {
            --LeftToBeginSec;
            m_TimeLb.text = LeftToBeginSec.ToString();

            this.CheckShowCountDownTOFight(LeftToBeginSec);
        }
        else if (LeftToBeginSec != -100)
        {
            LeftToBeginSec = -100;
            this.TimeToStart();
        }
    }

    /// <summary>
    /// Before state 4 the player confirms through a message box; in state 4 they leave at once.
    /// Either way nothing happens while CG 0 is playing, and otherwise the NPC script runs before
    /// the window closes.
    /// </summary>
    private void OnBtn_LeaveClick(GameObject go)
    {
        if (CurrentState < 4)
        {
            DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"), delegate(GameObject sv)
            {
                if (Super.CgCtrl.IsPlaying(0))
                {
                    return;
                }
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                this.Close();
                Super.CgCtrl.StopCurrentCGEvent();
            });
        }
        else
        {
            if (Super.CgCtrl.IsPlaying(0))
            {
                return;
            }
            GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            this.Close();
        }
    }

    /// <summary>
    /// The show button and the hide button swap only after the slide-out tween finishes.
    /// </summary>
    private void OnBtn_CloseClick(GameObject go)
    {
        m_LeftPanelTweenPos.SetOnFinished(delegate
                  {
                      m_Btn_Open.gameObject.SetActive(true);
                      m_Btn_Close.gameObject.SetActive(false);
                  });
        m_LeftPanelTweenPos.PlayForward();
    }

    /// <summary>
    /// The buttons swap at once, and the finished callback is emptied so the reverse slide does not
    /// run the close button's swap.
    /// </summary>
    private void OnBtn_OpenClick(GameObject go)
    {
        m_Btn_Open.gameObject.SetActive(false);
        m_Btn_Close.gameObject.SetActive(true);

        m_LeftPanelTweenPos.SetOnFinished(() => { });
        m_LeftPanelTweenPos.PlayReverse();
    }

    /// <summary>
    /// Any type other than 0, 1 or 4 hides the state and timer labels, and nothing in this class
    /// shows them again. Zeroing mTime makes the first decrement come a full second later.
    /// </summary>
    public void SceneInit(int type, int leftSecs)
    {
        CurrentState = type;

        if (type == 0)
        {
            m_LblState.text = TMLocalization.Get("STR_KAISHIDAOJISHI5135");
        }
        else if (type == 1)
        {
            m_LblState.text = TMLocalization.Get("STR_JIESHUDAOJISHI5136");
        }
        else if (type == 4)
        {
            m_LblState.text = TMLocalization.Get("STR_QINGCHANGDAOJISHI5137");
        }
        else
        {
            m_LblState.gameObject.SetActive(false);
            m_LblTimeTic.gameObject.SetActive(false);
        }

        CurrentTimes = leftSecs;

        mTime = 0;
        m_LblTimeTic.text = (CurrentTimes >= 60 ? UIConst.NewUI_Str_C : UIConst.NewUI_Str_Red)
                + UIHelper.FormatSecs1(CurrentTimes, ":") + "[-]";

        this.CheckShowCountDownTOFight(CurrentTimes);
    }

    private void SetLeftInfo()
    {
    }

    /// <summary>
    /// Animates the bar from its current value to val over half a second, always in the zero-to-one
    /// direction.
    /// </summary>
    private void SetDrawRegion(TweenDrawRegion tdr, float val)
    {
        tdr.duration = 0.5f;
        tdr.oneToZero = false;
        tdr.ResetMFactor();
        tdr.from = tdr.value;
        tdr.to = val;
        tdr.enabled = true;
        tdr.PlayForward();
    }

    /// <summary>
    /// Any side other than Side_Fire is handled as the ice side, including Side_Count. Fire data
    /// always goes to the "1" widgets and ice data to the "2" widgets; side only chooses which
    /// column is labelled as ours. The left progress bar always shows the ice boss.
    /// </summary>
    public void SetData(BH_Battle_Side side,
        int iceWallNum,
        int fireWallNum,
        double iceBossBloodPercent,
        double fireBossBloodPercent,
        int iceScore,
        int fireScore,
        int icePlayerNum,
        int firePlayerNum, int myScore, int killNum = 0, int deathNum = 0
        )
    {
        this.BattleSide = side;

        // The facing set here depends on the first side received, which is fire or otherwise.
        if (!InitRotation)
        {
            InitRotation = true;
            if (side == BH_Battle_Side.Side_Fire)
            {
                Global.Data.roleData.RoleDirection = (int)RoleDirections.DirectionRightDown;
                Global.Data.GameScene.Leader.Direction = Global.Data.roleData.RoleDirection;
            }
            else
            {
                Global.Data.roleData.RoleDirection = (int)RoleDirections.DirectionLeftUp;
                Global.Data.GameScene.Leader.Direction = Global.Data.roleData.RoleDirection;
            }
        }

        if (this.m_ProgressBar != null)
        {
            this.m_LeftInfo2.text = Global.GetLang(TMLocalization.Get("STR_GERENJIFEN285") + myScore);
            this.m_LeftInfo3.text = Global.GetLang(TMLocalization.Get("STR_ZHONGSHANGJIBAI283") + deathNum + "/" + killNum);

            // The cast truncates: 0.456 shows as "45%", and 0.999 as "99%".
            this.m_LblLeftLife.text = string.Format("{0}%", (int)(iceBossBloodPercent * 100));
            this.m_ProgressBar.value = (float)iceBossBloodPercent;        
        }

        if (side == BH_Battle_Side.Side_Fire)
        {
            if (sideStr == string.Empty && !this.isShowSide)
            {
                this.isShowSide = true;
                sideStr = TMLocalization.Get("STR_IronBlood_JoinRed");
            }

            m_Lbl_JiFen1.text = TMLocalization.Get("STR_WOFANG1083");
            m_Lbl_JiFen2.text = TMLocalization.Get("STR_DIFANG1082");

            // On the DragonBattle map the role-info rows show side names with empty values instead
            // of scores.
            if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.DragonBattle)
            {
                this.m_RoleInfoName1.text = TMLocalization.Get("STR_HUOFANG5139");
                this.m_RoleInfoName2.text = TMLocalization.Get("STR_BINGFANG5140");
                this.m_RoleInfoVal1.text = string.Empty;
                this.m_RoleInfoVal2.text = string.Empty;
            }
            else
            {
                this.m_RoleInfoName1.text = TMLocalization.Get("STR_WOFANGJIFEN1084");
                this.m_RoleInfoName2.text = TMLocalization.Get("STR_DIFANGJIFEN1079");
                this.m_RoleInfoVal1.text = fireScore.ToString();
                this.m_RoleInfoVal2.text = iceScore.ToString();
            }


            // A negative wall count blanks the label instead of formatting it.
            if (iceWallNum >= 0)
            {
                m_WallNumLb2.text = string.Format(TMLocalization.Get("STR_CHENGQIANG5141"), iceWallNum);
            }
            else
            {
                m_WallNumLb2.text = string.Empty;
            }
            if (fireWallNum >= 0)
            {
                m_WallNumLb1.text = string.Format(TMLocalization.Get("STR_CHENGQIANG5141"), fireWallNum);
            }
            else
            {
                m_WallNumLb1.text = string.Empty;
            }
            m_progress2.text = string.Format("{0}%", (int)(iceBossBloodPercent * 100));
            SetDrawRegion(m_fg2, (float)iceBossBloodPercent);
            m_progress1.text = string.Format("{0}%", (int)(fireBossBloodPercent * 100));
            SetDrawRegion(m_fg1, (float)fireBossBloodPercent);
            m_ScoreLb2.text = string.Format(TMLocalization.Get("STR_JIFEN5142"), iceScore);
            m_ScoreLb1.text = string.Format(TMLocalization.Get("STR_JIFEN5142"), fireScore);
        }
        else
        {
            if (sideStr == string.Empty && !this.isShowSide)
            {
                this.isShowSide = true;
                sideStr = TMLocalization.Get("STR_IronBlood_JoinBlue");
            }

            m_Lbl_JiFen2.text = TMLocalization.Get("STR_WOFANG1083");
            m_Lbl_JiFen1.text = TMLocalization.Get("STR_DIFANG1082");

            if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.DragonBattle)
            {
                this.m_RoleInfoName1.text = TMLocalization.Get("STR_HUOFANG5139");
                this.m_RoleInfoName2.text = TMLocalization.Get("STR_BINGFANG5140");
                this.m_RoleInfoVal1.text = string.Empty;
                this.m_RoleInfoVal2.text = string.Empty;
            }
            else
            {
                this.m_RoleInfoName2.text = TMLocalization.Get("STR_WOFANGJIFEN1084");
                this.m_RoleInfoName1.text = TMLocalization.Get("STR_DIFANGJIFEN1079");
                this.m_RoleInfoVal2.text = iceScore.ToString();
                this.m_RoleInfoVal1.text = fireScore.ToString();
            }

            if (iceWallNum >= 0)
            {
                m_WallNumLb2.text = string.Format(TMLocalization.Get("STR_CHENGQIANG5141"), iceWallNum);
            }
            else
            {
                m_WallNumLb2.text = string.Empty;
            }
            if (fireWallNum >= 0)
            {
                m_WallNumLb1.text = string.Format(TMLocalization.Get("STR_CHENGQIANG5141"), fireWallNum);
            }
            else
            {
                m_WallNumLb1.text = string.Empty;
            }
            m_progress2.text = string.Format("{0}%", (int)(iceBossBloodPercent * 100));
            SetDrawRegion(m_fg2, (float)iceBossBloodPercent);
            m_progress1.text = string.Format("{0}%", (int)(fireBossBloodPercent * 100));
            SetDrawRegion(m_fg1, (float)fireBossBloodPercent);
            m_ScoreLb2.text = string.Format(TMLocalization.Get("STR_JIFEN5142"), iceScore);
            m_ScoreLb1.text = string.Format(TMLocalization.Get("STR_JIFEN5142"), fireScore);
        }

        // Shows the join-side hint only on the SetData call that first filled sideStr.
        if (sideStr != string.Empty && this.isShowSide)
        {
            this.isShowSide = false;
            Super.HintMainText(sideStr, 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }

    /// <summary>
    /// A value of 0 or less means the start has already passed, so the -100 mark is set at once.
    /// Otherwise SceneInit(0, leftSec) puts the window in preparation with the same seconds on the
    /// main timer.
    /// </summary>
    public void SetTimeToBegin(int leftSec)
    {
        this.LeftToBeginSec = leftSec;
        if (LeftToBeginSec <= 0)
        {
            LeftToBeginSec = -100;
            TimeToStart();
        }
        else
        {
            m_TimeLb.text = LeftToBeginSec.ToString();
            SceneInit(0, leftSec);
        }
    }

    /// <summary>
    /// This fires only in preparation and only once, as soon as the given seconds are 3 or fewer.
    /// It is also called from SceneInit with the main timer. When the countdown ends, auto-fight
    /// starts unless it is already running or the leader is in a safe region, and the guide arrow
    /// is shown.
    /// </summary>
    private void CheckShowCountDownTOFight(int leftSec)
    {
        if (!this.showCountdownToFight && leftSec <= 3 && this.CurrentState == 0)
        {
            this.showCountdownToFight = true;
            SystemHelpPart.Countdown(
                             leftSec,
                             delegate(object sender, EventArgs e)
                             {    // 倒计时结束自动挂机
                                 if (!Global.IsAutoFighting() && !Global.Data.GameScene.Leader.IsInSafeRegion)
                                 {
                                     Global.Data.GameScene.StartAutoFight(-1);
                                 }
                                 GetGameObject("YinDao_JianTou").SetActive(true);
                             }, true);
        }
    }

    /// <summary>
    /// The battle info is queried again only if the window is still in preparation; the prepare
    /// panel is hidden in every case.
    /// </summary>
    public virtual void TimeToStart()
    {
        if (CurrentState == 0)
        {
            SendMessage(TCPGameServerCmds.CMD_SPR_QUERY_BATTLE_INFO,
                        Global.Data.RoleID.ToString());
        }

        m_PreparePanel.SetActive(false);
    }

    /// <summary>
    /// Repeats the two countdown steps of OneSecHandler once a second, without hints, leaving or
    /// the fight countdown. It loops until the coroutine is stopped.
    /// </summary>
    IEnumerator TickTic()
    {
        while (true)
        {
            if (CurrentTimes > 0)
            {
                --CurrentTimes;
                m_LblTimeTic.text = (CurrentTimes >= 60 ? UIConst.NewUI_Str_C : UIConst.NewUI_Str_Red)
                    + UIHelper.FormatSecs1(CurrentTimes, ":") + "[-]";
            }

            if (LeftToBeginSec > 0)
            {
                --LeftToBeginSec;
                m_TimeLb.text = LeftToBeginSec.ToString();
            }
            else if (LeftToBeginSec != -100)
            {
                LeftToBeginSec = -100;
                TimeToStart();
            }

            yield return new WaitForSeconds(1.0f);
        }
    }
}
