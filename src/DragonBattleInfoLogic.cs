/*
 * Shows the battle info panel inside the battlefield. Open loads the layout and asks
 * DragonBattleManager for server info. SetData, SceneInit and SetTimeToBegin store values pushed
 * in from outside and fill labels. Every frame, Update turns the two stored deadlines into whole
 * seconds left. Leave sends an NPC script request and closes the window, asking the player first
 * while the scene stage is below 4.
 */
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 巨龙之战信息
/// </summary>
public class DragonBattleInfoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Btn_Leave = "Btn_Leave";

    private TMButton m_CloseBtn;
    private TMButton m_Btn_Leave;

    public DragonBattleInfoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_DragonBattleInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_DRAGONBATTLEINFO_PATH);
        OpenForm();
        // 今天剩余的次数(龙战的信息)
        DragonBattleManager.RequestServerInfo();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_Btn_Leave = GetTMButton(n_Btn_Leave);
        if (m_Btn_Leave != null)
        {
            m_Btn_Leave.MouseLeftButtonUp = OnBtn_LeaveClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 离开战场 (结算界面的退出在龙战里只关闭结算): 战斗结束(阶段4)前先确认
    /// </summary>
    private void OnBtn_LeaveClick(GameObject go)
    {
        // The stage is 0 until SceneInit runs, so leaving before any stage arrives also asks
        // first; stage 1 asks, while stage 4 leaves at once.
        if (m_SceneStage < 4)
        {
            // The window stays open while the message box is up; Leave runs only from the box's
            // callback.
            DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"), delegate(GameObject sv)
            {
                Leave();
            });
            return;
        }
        Leave();
    }

    private void Leave()
    {
        // The window closes right after the request is sent, without waiting for a reply.
        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
        Close();
    }

    /// <summary>
    /// 自己所在的一方
    /// </summary>
    public BH_Battle_Side m_Side;

    /// <summary>
    /// 战场信息 (服务器字段 1 到 13 的顺序)
    /// </summary>
    public int m_Value1;
    public int m_Value2;
    public double m_Value3;
    public double m_Value4;
    public int m_Value5;
    public int m_Value6;
    public int m_Value7;
    public int m_Value8;
    public int m_Value9;

    /// <summary>
    /// 战斗人数和剩余怪物数
    /// </summary>
    public int m_FightNum;
    public int m_MonsterNum;

    /// <summary>
    /// 场景阶段和参数
    /// </summary>
    public int m_SceneStage;
    public int m_SceneParam;

    /// <summary>
    /// 开战倒计时结束的时间
    /// </summary>
    public long m_BeginTicks;

    public void SetData(BH_Battle_Side side, int value1, int value2, double value3, double value4, int value5, int value6, int value7, int value8, int value9, int fightNum, int monsterNum)
    {
        m_Side = side;
        m_Value1 = value1;
        m_Value2 = value2;
        m_Value3 = value3;
        m_Value4 = value4;
        m_Value5 = value5;
        m_Value6 = value6;
        m_Value7 = value7;
        m_Value8 = value8;
        m_Value9 = value9;
        m_FightNum = fightNum;
        m_MonsterNum = monsterNum;
        // Only the side, values 5 to 9, the fight count and the monster count reach labels; values
        // 1 to 4 are only stored in fields.
        GetLabel("SideLb").text = ((int)side).ToString();
        GetLabel("IceScoreLb").text = value5.ToString();
        GetLabel("FireScoreLb").text = value6.ToString();
        GetLabel("IceNumLb").text = value7.ToString();
        GetLabel("FireNumLb").text = value8.ToString();
        GetLabel("MyScoreLb").text = value9.ToString();
        GetLabel("FightNumLb").text = fightNum.ToString();
        GetLabel("MonsterNumLb").text = monsterNum.ToString();
    }

    /// <summary>
    /// 场景阶段(1 战斗中, 4 清场)和它剩余的秒数
    /// </summary>
    public void SceneInit(int stage, int param)
    {
        m_SceneStage = stage;
        m_SceneParam = param;
        // The deadline is in milliseconds on the corrected local clock: param 30 at time T gives T
        // + 30000. The 1000L keeps the multiplication in long.
        m_StageEndTicks = AldaRix.GameEngine.Logic.Global.GetCorrectLocalTime() + param * 1000L;
        GetLabel("StateLb").text = stage.ToString();
    }

    /// <summary>
    /// 这一阶段结束的时间
    /// </summary>
    public long m_StageEndTicks;

    /// <summary>
    /// 开战和这一阶段的倒计时, 今天剩余的次数
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // Labels are not updated while the window is closed.
        if (!isOpen())
        {
            return;
        }
        long now = AldaRix.GameEngine.Logic.Global.GetCorrectLocalTime();
        // Clamped at zero and cut to whole seconds: 2500 ms left shows 2, and a deadline that has
        // passed shows 0. m_BeginTicks starts at 0, so before SetTimeToBegin this label shows 0.
        GetLabel("BeginTimeLb").text = (System.Math.Max(0L, m_BeginTicks - now) / 1000).ToString();
        GetLabel("StageTimeLb").text = (System.Math.Max(0L, m_StageEndTicks - now) / 1000).ToString();
        // Read every frame, so the label follows whatever DragonBattleManager holds without a
        // separate callback.
        GetLabel("LastTimeLb").text = DragonBattleManager.LastTime.ToString();
    }

    /// <summary>
    /// 距开战 seconds 秒
    /// </summary>
    public void SetTimeToBegin(int seconds)
    {
        // Same millisecond deadline form as SceneInit; Update counts it down to the second.
        m_BeginTicks = AldaRix.GameEngine.Logic.Global.GetCorrectLocalTime() + seconds * 1000L;
    }

    /// <summary>
    /// 战场信息面板 (点任务栏时收起)
    /// </summary>
    public void SetInfoPanelVisible(bool visible)
    {
        // Only the panel's GameObject is switched on or off; the stored battle fields are left as
        // they are.
        if (aTmUIPanel != null)
        {
            aTmUIPanel.gameObject.SetActive(visible);
        }
    }
}
