/*
 * Base for the in-dungeon tower panels. Subclasses supply the prefab name, tower type and floor
 * range through the virtual members. Open registers the panel as the static Instance, resets the
 * second counter and loads the prefab. Update adds up frame time and calls UpdateOneSec once per
 * whole second; that counts CurrentTimes down and fires m_TimeOverCallBack once. SceneEnd marks
 * the fight as ended. OnEnterPataNext goes to the next floor, or leaves the tower past the last
 * one. Close clears the timer state.
 */
using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 爬塔副本信息面板基类: the in-dungeon panel of a tower (floor, state and countdown, floor rewards,
/// the pass panel with the next floor). Instance is the tower panel that is open.
/// </summary>
public class ClimbingTowerInfoBaseLogic : TMUIBase
{
    protected const string n_TitleLb = "TitleLb";
    protected const string n_InfoPanel = "InfoPanel";
    protected const string n_PassPanel = "PassPanel";
    protected const string n_NoPassPanel = "NoPassPanel";
    protected const string n_NextTarget = "NextTarget";
    protected const string n_CloseButton = "CloseButton";
    protected const string n_Btn_Leave = "Btn_Leave";
    protected const string n_LblState = "LblState";
    protected const string n_LblTimeTic = "LblTimeTic";
    protected const string n_ContentLb1 = "ContentLb1";
    protected const string n_LableJinRuValue = "LableJinRuValue";
    protected const string n_LableTimeValue = "LableTimeValue";
    protected const string n_Lbl_AwardExp = "Lbl_AwardExp";
    protected const string n_Lbl_AwardMoney = "Lbl_AwardMoney";
    protected const string n_Lbl_InfoNext = "Lbl_InfoNext";
    protected const string n_GridAward = "GridAward";

    /// <summary>
    /// Only one panel is tracked. Opening another tower panel replaces it.
    /// </summary>
    private static ClimbingTowerInfoBaseLogic s_Instance = null;

    protected UILabel m_TitleLb;
    protected GameObject m_InfoPanel;
    protected GameObject m_PassPanel;
    protected GameObject m_NoPassPanel;
    protected GameObject m_NextTarget;
    protected TMButton m_CloseButton;
    protected TMButton m_Btn_Leave;
    protected UILabel m_LblState;
    protected UILabel m_LblTimeTic;
    protected UILabel m_ContentLb1;
    protected UILabel m_LableJinRuValue;
    protected UILabel m_LableTimeValue;
    protected UILabel m_Lbl_AwardExp;
    protected UILabel m_Lbl_AwardMoney;
    protected UILabel m_Lbl_InfoNext;
    protected UIGrid m_GridAward;

    /// <summary>
    /// 战斗阶段
    /// </summary>
    protected BattleStates CurrentState = BattleStates.WaitingFight;

    /// <summary>
    /// 当前阶段剩余秒数, counted down by UpdateOneSec
    /// </summary>
    protected int CurrentTimes = 0;

    /// <summary>
    /// 倒计时结束时执行一次
    /// </summary>
    protected Action m_TimeOverCallBack = null;

    /// <summary>
    /// 信息面板是否展开
    /// </summary>
    protected bool IsShowInfo = true;

    /// <summary>
    /// 背包满的提示已给过 (once per floor change)
    /// </summary>
    protected bool EnterFuBenHintBagIsFull = false;

    /// <summary>
    /// 当前层是最后一层
    /// </summary>
    protected bool _isLastLevel = false;

    /// <summary>
    /// Updated by SceneEnd from the pass data.
    /// </summary>
    protected int m_FubenID = 0;

    /// <summary>
    /// 首通奖励金币, 经验
    /// </summary>
    protected int AwardJinBi = 0;
    protected int AwardJingYan = 0;

    /// <summary>
    /// Carries the fraction of a second left over between frames.
    /// </summary>
    private float m_SecDelta = 0f;

    public ClimbingTowerInfoBaseLogic()
    {
    }

    /// <summary>
    /// 打开的爬塔信息面板
    /// </summary>
    public static ClimbingTowerInfoBaseLogic Instance
    {
        get { return s_Instance; }
    }

    /// <summary>
    /// 塔的类型 (the tower's config id)
    /// </summary>
    public virtual int CurrentTowerType()
    {
        // The base returns 0; each tower subclass overrides this.
        return 0;
    }

    /// <summary>
    /// 界面预设
    /// </summary>
    public virtual string GetUIPrefabName()
    {
        return string.Empty;
    }

    /// <summary>
    /// 第一层, 最后一层的副本ID
    /// </summary>
    public virtual int MinFuBenId
    {
        get { return 0; }
    }

    /// <summary>
    /// A value of 0 turns off the upper-bound check in OnEnterPataNext.
    /// </summary>
    public virtual int MaxFuBenId
    {
        get { return 0; }
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        // The panel sits over the scene and is not full screen.
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        // Set after base.Open and before the load, so Instance points at this panel while its
        // prefab loads.
        s_Instance = this;
        m_SecDelta = 0f;
        LoadUIByPath(GetUIPrefabName());
        OpenForm();
    }

    /// <summary>
    /// Every widget may come back null, and later code checks before using them. The pass panel
    /// starts hidden.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_TitleLb = GetLabel(n_TitleLb);
        m_InfoPanel = GetGameObject(n_InfoPanel);
        m_PassPanel = GetGameObject(n_PassPanel);
        m_NoPassPanel = GetGameObject(n_NoPassPanel);
        m_NextTarget = GetGameObject(n_NextTarget);
        m_CloseButton = GetTMButton(n_CloseButton);
        m_Btn_Leave = GetTMButton(n_Btn_Leave);
        m_LblState = GetLabel(n_LblState);
        m_LblTimeTic = GetLabel(n_LblTimeTic);
        m_ContentLb1 = GetLabel(n_ContentLb1);
        m_LableJinRuValue = GetLabel(n_LableJinRuValue);
        m_LableTimeValue = GetLabel(n_LableTimeValue);
        m_Lbl_AwardExp = GetLabel(n_Lbl_AwardExp);
        m_Lbl_AwardMoney = GetLabel(n_Lbl_AwardMoney);
        m_Lbl_InfoNext = GetLabel(n_Lbl_InfoNext);
        m_GridAward = GetGrid(n_GridAward);
        if (m_PassPanel != null)
        {
            m_PassPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 标题 (the floor's map name)
    /// </summary>
    protected void SetInfoTitle(string title)
    {
        if (m_TitleLb != null)
        {
            m_TitleLb.text = title;
        }
    }

    /// <summary>
    /// 通关: the subclasses show the pass panel.
    /// </summary>
    public virtual void SceneEnd(FuBenTongGuanData fuBenPassData)
    {
        CurrentState = BattleStates.EndFight;
        // Null pass data keeps the earlier dungeon ID.
        m_FubenID = fuBenPassData != null ? fuBenPassData.FuBenID : m_FubenID;
    }

    /// <summary>
    /// 每秒一次: counts CurrentTimes down and runs m_TimeOverCallBack once at zero.
    /// </summary>
    protected virtual void UpdateOneSec()
    {
        // With CurrentTimes 3, the ticks go 3 to 2, 2 to 1 and 1 to 0; the callback runs on the
        // fourth tick. It is cleared before it is invoked, so it can set a new callback without
        // that being wiped.
        if (CurrentTimes > 0)
        {
            CurrentTimes--;
        }
        else if (m_TimeOverCallBack != null)
        {
            Action act = m_TimeOverCallBack;
            m_TimeOverCallBack = null;
            act();
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        m_SecDelta += deltaTime;
        // Only one tick runs per frame. After a 2.5 s frame, one tick runs and 1.5 s stays in the
        // counter, so the next frame ticks again.
        if (m_SecDelta >= 1f)
        {
            m_SecDelta -= 1f;
            UpdateOneSec();
        }
    }

    /// <summary>
    /// 结算界面的离开：离开副本
    /// </summary>
    public void OnLeaveClick(int btn)
    {
        // This is the same script call that OnEnterPataNext uses to leave the tower, so btn does
        // not change the result.
        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
    }

    /// <summary>
    /// 进入下一层 (fuBenID -1: the floor after the current map); past the last floor the player
    /// leaves the tower.
    /// </summary>
    protected void OnEnterPataNext(int fuBenID)
    {
        int curFuBenID = Global.Data.roleData.MapCode;
        // An ID of zero or below means the next map. For example, current map 7003 gives 7004.
        int nextFuBenID = fuBenID > 0 ? fuBenID : curFuBenID + 1;
        // The player leaves when the last-level flag is set or the target goes past MaxFuBenId. A
        // MaxFuBenId of 0 skips the range check.
        if (_isLastLevel || (MaxFuBenId > 0 && nextFuBenID > MaxFuBenId))
        {
            GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            Close();
            return;
        }
        // The flag limits the bag-full hint to one showing. The entry request is sent even when
        // the bag is full.
        if (!EnterFuBenHintBagIsFull && GoodsManager.IsBagFull())
        {
            EnterFuBenHintBagIsFull = true;
            Super.HintMainText(TMLocalization.Get("STR_BEIBAONEIWUKEYONG2672"), 0, MainHintLogic.HintIconType.Goods);
        }
        GameInstance.Game.SpriteEnterFuBen(nextFuBenID);
    }

    public override void Close()
    {
        // The guard keeps a panel that closes late from clearing the Instance of a panel opened
        // after it.
        if (s_Instance == this)
        {
            s_Instance = null;
        }
        // A reopened panel starts with no pending countdown or callback.
        m_TimeOverCallBack = null;
        CurrentTimes = 0;
        base.Close();
    }
}
