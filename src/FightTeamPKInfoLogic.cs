/*
 * Drives the in-battle info panel for a two-side team fight. Once the UI loads it binds the named
 * widgets. After that, server-pushed setters update labels and fill bars: scores, current and max
 * HP, personal points, buff info and scene state. Update adds up frame time and calls UpdateOneSec
 * about once a second; that call refreshes the phase countdown from EndTicks and ticks down the
 * buff timer. A side's HP bar is drawn only after both SetSideHP and SetKingOfBattleNameData have
 * supplied usable values. Close also empties the static monster data shared through
 * allActiveMonsterData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using TMAudio;
using Server.Tools;

public class FightTeamPKInfoLogic : TMUIBase
{
    protected const string n_Btn_Leave = "Btn_Leave";

    protected const string n_CloseButton = "CloseButton";

    protected const string n_fg1 = "fg1";

    protected const string n_fg2 = "fg2";

    protected const string n_hpProgress1 = "hpProgress1";

    protected const string n_hpProgress2 = "hpProgress2";

    protected const string n_MyJiFenLb = "MyJiFenLb";

    protected const string n_jifen = "jifen";

    protected const string n_jifen2 = "jifen2";

    protected const string n_timeGo = "Time";

    protected const string n_bufferTimeLb = "TimeLb";

    protected const string n_titleDesLb = "TitleDes";

    protected const string n_bufferLb = "BufferLb";

    protected const string n_nameLb1 = "nameLb1";

    protected const string n_nameLb2 = "nameLb2";

    protected const string n_timeLb = "timeLb";

    protected const string n_TimePanel = "TimePanel";

    protected const string n_InfoPanel = "InfoPanel";

    protected const string n_Collider = "Collider";

    protected const string n_Bak = "bgInfor";

    protected const string n_TweenPositon = "TweenPositon";

    private const string BLUE_JIANTA_SPNAME = "JianTa_WoFang";

    private const string RED_JIANTA_SPNAME = "JianTa_DiFang";

    private const string BLUE_ZHANQI_SPNAME = "Flag_WoFang";

    private const string RED_ZHANQI_SPNAME = "Flag_DiFang";

    protected TMButton m_Btn_Leave;

    protected TMButton m_CloseButton;

    protected UISprite m_fg1;

    protected UISprite m_fg2;

    protected UILabel m_hpProgress1;

    protected UILabel m_hpProgress2;

    protected UILabel m_MyJiFenLb;

    protected UILabel m_jifen;

    protected UILabel m_jifen2;

    protected GameObject m_TimeGo;

    protected UILabel m_bufferTimeLb;

    protected UILabel m_titleDesLb;

    protected UILabel m_bufferAddVealLb;

    protected UILabel m_nameLb1;

    protected UILabel m_nameLb2;

    protected UILabel m_timeLb;

    protected GameObject m_TimePanel;

    protected GameObject m_InfoPanel;

    protected GameObject m_Collider;

    protected GameObject m_InforBak;

    protected TweenPosition m_TweenPositon;

    /// <summary>
    /// Static, so it is shared by every instance. Close empties its list and sets it to null, but
    /// only while this window is open.
    /// </summary>
    public static KingOfBattleAllActiveMonster allActiveMonsterData;

    /// <summary>
    /// Seconds of buff left. It is -1 until SetBufferInfor runs, and UpdateOneSec decrements it
    /// only while it is positive.
    /// </summary>
    private int bufferTime = -1;

    /// <summary>
    /// The max and current HP fields below start at -1, meaning not received yet. RefreshBlood
    /// skips a side until its max is above 0 and its current value is 0 or more.
    /// </summary>
    private int maxMyBloodNum = -1;

    private int maxDFBloodNum = -1;

    private int curMyBloodNum = -1;

    private int curDFBloodNum = -1;

    /// <summary>
    /// Last personal score received. SetMyScoreData subtracts it from the new score to find the
    /// gain shown as floating text.
    /// </summary>
    private int currPlayerJiFen;

    private GameSceneStatuses currentSceneState;

    private float m_TimeDelta;

    private bool m_CountTime;

    /// <summary>
    /// Set when the prepare phase has more than 3 seconds left. UpdateBattleTime then starts the
    /// countdown on a tick where exactly 3 seconds remain.
    /// </summary>
    private bool isWaitShowTimeCG;

    /// <summary>
    /// Phase end time, in the same units as Global.GetCorrectLocalTime. Dividing the difference by
    /// 1000 gives whole seconds remaining.
    /// </summary>
    private long EndTicks;

    private void OnBtn_LeaveClick(GameObject go)
    {
        LeaveScene();
    }

    private void OnCloseButtonClick(GameObject go)
    {
    }

    /// <summary>
    /// A BattleWhichSide of 1 maps to Red; every other value, 0 included, maps to Blue.
    /// </summary>
    private FightTeamFightManager.FightTeamPKSide MySide
    {
        get
        {
            if (Global.Data.roleData.BattleWhichSide == 1)
            {
                return FightTeamFightManager.FightTeamPKSide.Red;
            }
            return FightTeamFightManager.FightTeamPKSide.Blue;
        }
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
    }

    /// <summary>
    /// The handler assignments and label writes below rely on the lookups above succeeding.
    /// StartCount(true) runs one UpdateOneSec at once, so timeLb is written using whatever scene
    /// state and EndTicks are set at this point.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        this.m_Btn_Leave = this.GetTMButton("Btn_Leave");
        this.m_CloseButton = this.GetTMButton("CloseButton");
        this.m_fg1 = this.GetSprite("fg1");
        this.m_fg2 = this.GetSprite("fg2");
        this.m_hpProgress1 = this.GetLabel("hpProgress1");
        this.m_hpProgress2 = this.GetLabel("hpProgress2");
        this.m_MyJiFenLb = this.GetLabel("MyJiFenLb");
        this.m_jifen = this.GetLabel("jifen");
        this.m_jifen2 = this.GetLabel("jifen2");
        this.m_bufferTimeLb = this.GetLabel("TimeLb");
        this.m_TimeGo = this.GetGameObject("Time");
        this.m_titleDesLb = this.GetLabel("TitleDes");
        this.m_bufferAddVealLb = this.GetLabel("BufferLb");
        this.m_nameLb1 = this.GetLabel("nameLb1");
        this.m_nameLb2 = this.GetLabel("nameLb2");
        this.m_timeLb = this.GetLabel("timeLb");
        this.m_TimePanel = this.GetGameObject("TimePanel");
        this.m_InfoPanel = this.GetGameObject("InfoPanel");
        this.m_Collider = this.GetGameObject("Collider");
        this.m_InforBak = this.GetGameObject("bgInfor");
        this.m_Btn_Leave.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnBtn_LeaveClick);
        this.m_CloseButton.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnCloseButtonClick);
        // Clicking the info background sends the role ID, joined by GetStringWithSplitStr, with
        // the RealPKInfor command.
        UIEventListener.Get(this.m_InforBak).onClick = delegate(GameObject go)
        {
            string msg = TMTools.GetStringWithSplitStr(":", new object[]
            {
                Global.Data.RoleID
            });
            base.SendMessage(TCPGameServerCmds.CMD_SPR_KINGOFBATTLE_RealPKInfor, msg);
        };
        this.m_bufferAddVealLb.text = "0%";
        this.m_TimeGo.SetActive(false);
        this.m_titleDesLb.text = ConfigSystemParam.GetSystemParamByName("FightTeamPKInforTips", true);
        this.StartCount(true);
        this.RefreshMySide();
    }

    /// <summary>
    /// Slot 1 always carries Blue data (m_fg1 and jifen come from the Blue fields) and slot 2
    /// carries Red data. So the two localized side names swap places depending on which side the
    /// player is on.
    /// </summary>
    public void RefreshMySide()
    {
        switch (this.MySide)
        {
            case FightTeamFightManager.FightTeamPKSide.Red:
                this.m_nameLb1.text = TMLocalization.Get("STR_DIFANGSHUIJING371");
                this.m_nameLb2.text = TMLocalization.Get("STR_WOFANGSHUIJING369");
                break;
            case FightTeamFightManager.FightTeamPKSide.Blue:
                this.m_nameLb1.text = TMLocalization.Get("STR_WOFANGSHUIJING369");
                this.m_nameLb2.text = TMLocalization.Get("STR_DIFANGSHUIJING371");
                break;
        }
    }

    /// <summary>
    /// If the window is already open it is closed first, so reopening reloads the prefab and runs
    /// OnUILoadFinish again.
    /// </summary>
    public override void Open()
    {
        this.m_bIsFullScreenUI = false;
        if (this.isOpen())
        {
            this.Close();
        }
        base.Open();
        base.LoadUIByPath(UIConst.UI_FightTeamPKInfo_PATH);
        this.OpenForm();
    }

    /// <summary>
    /// Stores the phase and its end time, then works out the remaining seconds, clamped at 0. The
    /// collider is hidden in every branch. Only the prepare phase arranges the final countdown: at
    /// once if 3 seconds or fewer remain, otherwise later through isWaitShowTimeCG.
    /// </summary>
    public void SetSceneState(GameSceneStatuses currentSceneState, long EndTicks)
    {
        this.currentSceneState = currentSceneState;
        this.EndTicks = EndTicks;
        // Integer division truncates, so 3999 ms left gives 3 and 2500 ms gives 2.
        long num = (EndTicks - Global.GetCorrectLocalTime()) / 1000L;
        if (num < 0L)
        {
            num = 0L;
        }
        GameSceneStatuses gameSceneStatuses = currentSceneState;
        if (gameSceneStatuses != GameSceneStatuses.STATUS_PREPARE)
        {
            if (gameSceneStatuses != GameSceneStatuses.STATUS_BEGIN)
            {
                this.m_Collider.SetActive(false);
            }
            else
            {
                this.m_Collider.SetActive(false);
            }
        }
        else
        {
            this.m_Collider.SetActive(false);
            // With 3 or fewer seconds left, the countdown starts right away with the remaining
            // seconds (2500 ms ahead gives 2). The flag is cleared so UpdateBattleTime does not
            // start another countdown.
            if (num <= 3L)
            {
                this.isWaitShowTimeCG = false;
                SystemHelpPart.Countdown((int)num, delegate(object s0, EventArgs e0)
                {
                    this.m_Collider.SetActive(false);
                    SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_CUIHUIDIFANGSHUIJING5957"), 3);
                }, true);
            }
            else
            {
                this.isWaitShowTimeCG = true;
            }
        }
        this.UpdateBattleTime();
    }

    /// <summary>
    /// Only the prepare and begin phases write timeLb; in any other state the label keeps its last
    /// text.
    /// </summary>
    private void UpdateBattleTime()
    {
        long num = (this.EndTicks - Global.GetCorrectLocalTime()) / 1000L;
        if (num < 0L)
        {
            num = 0L;
        }
        switch (this.currentSceneState)
        {
            case GameSceneStatuses.STATUS_PREPARE:
                // UpdateOneSec runs about once a second and the seconds value is truncated, so
                // this check catches the tick whose remaining time reads 3 and starts the
                // countdown then.
                if (this.isWaitShowTimeCG && num == 3L)
                {
                    SystemHelpPart.Countdown((int)num, delegate(object s0, EventArgs e0)
                    {
                        this.m_Collider.SetActive(false);
                        SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_CUIHUIDIFANGSHUIJING5957"), 3);
                    }, true);
                }
                this.m_timeLb.text = string.Format(TMLocalization.Get("STR_ZHANDOUKAISHI5958"), UIHelper.FormatSecs(num, "-"));
                break;
            case GameSceneStatuses.STATUS_BEGIN:
                this.m_timeLb.text = string.Format(TMLocalization.Get("STR_JIESHUSHENGYU5959"), UIHelper.FormatSecs(num, "-"));
                break;
        }
    }

    /// <summary>
    /// jifen shows the Blue score and jifen2 the Red score. Null data resets both to "0".
    /// </summary>
    public void SetSideScoreData(KingOfBattleScoreData data)
    {
        if (data != null)
        {
            this.m_jifen.text = data.ScoreBlue.ToString();
            this.m_jifen2.text = data.ScoreRed.ToString();
        }
        else
        {
            this.m_jifen.text = "0";
            this.m_jifen2.text = "0";
        }
    }

    /// <summary>
    /// Null data keeps the previous current HP values but still redraws the bars.
    /// </summary>
    public void SetSideHP(KingOfBattleHpData data)
    {
        if (data != null)
        {
            this.curMyBloodNum = data.HpBlue;
            this.curDFBloodNum = data.HpRed;
        }
        this.RefreshBlood();
    }

    public void SetKingOfBattleNameData(KingOfBattleNameData data)
    {
        if (data != null)
        {
            this.maxMyBloodNum = data.MaxHpBlue;
            this.maxDFBloodNum = data.MaxHpRed;
        }
        this.RefreshBlood();
    }

    /// <summary>
    /// Each bar fills to current divided by max. The label rounds the fill to 2 decimals and
    /// multiplies by 100. For example, 750 of 1000 gives 0.75 and "75%", and 0.756 rounds to 0.76,
    /// showing 76%.
    /// </summary>
    private void RefreshBlood()
    {
        if (this.maxMyBloodNum > 0 && this.curMyBloodNum >= 0)
        {
            this.m_fg1.fillAmount = curMyBloodNum / (float)this.maxMyBloodNum;
            this.m_hpProgress1.text = string.Format("{0}%", Math.Round((double)this.m_fg1.fillAmount, 2) * 100.0);
        }
        if (this.maxDFBloodNum > 0 && this.curDFBloodNum >= 0)
        {
            this.m_fg2.fillAmount = curDFBloodNum / (float)this.maxDFBloodNum;
            this.m_hpProgress2.text = string.Format("{0}%", Math.Round((double)this.m_fg2.fillAmount, 2) * 100.0);
        }
    }

    /// <summary>
    /// The PlayerHp field holds the personal score shown here. Null data shows "0" and leaves
    /// currPlayerJiFen unchanged.
    /// </summary>
    public void SetMyScoreData(KingOfBattleThisScoreData data)
    {
        if (data != null)
        {
            this.m_MyJiFenLb.text = data.PlayerHp.ToString();
        }
        else
        {
            this.m_MyJiFenLb.text = "0";
        }
        if (data != null)
        {
            // Floating text appears only for a positive gain when isShowPiaoZi is 1. For example,
            // going from 40 to 55 gives 15, which is shown with a "+" in front.
            int num = data.PlayerHp - this.currPlayerJiFen;
            if (num > 0 && data.isShowPiaoZi == 1)
            {
                HUDTextManager.ShowText(StringUtil.substitute(Global.GetLang(": {0}{1}"), new object[]
                {
                    "+",
                    num
                }), -1, 0L, DmgInfoType.JiFen);
            }
            this.currPlayerJiFen = data.PlayerHp;
        }
    }

    /// <summary>
    /// Null data sets both the bonus and the timer to 0. A bonus of 0 or less is shown as 0%, and
    /// the timer icon is visible only when both the bonus and the time are positive.
    /// </summary>
    public void SetBufferInfor(KingOfBattleBufferInfo data)
    {
        int num = 0;
        if (data != null)
        {
            num = data.BufferAddValue;
            this.bufferTime = data.BufferTime;
        }
        else
        {
            num = 0;
            this.bufferTime = 0;
        }
        if (num <= 0)
        {
            num = 0;
        }
        this.m_TimeGo.SetActive(num > 0 && this.bufferTime > 0);
        this.m_bufferAddVealLb.text = string.Format("{0}%", num);
    }

    /// <summary>
    /// Entries that Unity reports as false (null or destroyed) are skipped. MakePixelPerfect
    /// resizes each sprite to its new image unless perfectSize is false.
    /// </summary>
    private void SetSpriteGroupName(UISprite[] spriteGroup, string spriteName, bool perfectSize = true)
    {
        if (spriteGroup != null)
        {
            for (int i = 0; i < spriteGroup.Length; i++)
            {
                if (spriteGroup[i])
                {
                    spriteGroup[i].spriteName = spriteName;
                    if (perfectSize)
                    {
                        spriteGroup[i].MakePixelPerfect();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Indices from showCount upward are grayed when autoGray is set, or deactivated when it is
    /// not. For example, showCount 2 with 4 sprites leaves indices 0 and 1 normal.
    /// </summary>
    private void SetSpriteGroupShowCount(UISprite[] spriteGroup, int showCount, bool autoGray = false)
    {
        if (spriteGroup != null)
        {
            for (int i = 0; i < spriteGroup.Length; i++)
            {
                if (autoGray)
                {
                    spriteGroup[i].GrayScale = (showCount <= i);
                }
                else
                {
                    spriteGroup[i].gameObject.SetActive(showCount > i);
                }
            }
        }
    }

    /// <summary>
    /// Resetting the accumulator makes the next tick come one full second after this call.
    /// </summary>
    private void StartCount(bool updateImmediately = true)
    {
        this.m_CountTime = true;
        this.m_TimeDelta = 0f;
        if (updateImmediately)
        {
            this.UpdateOneSec();
        }
    }

    /// <summary>
    /// Subtracting 1 instead of zeroing keeps the leftover fraction, so ticks do not drift. At most
    /// one tick runs per frame, even after a long frame.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (this.m_CountTime)
        {
            this.m_TimeDelta += deltaTime;
            if (this.m_TimeDelta > 1f)
            {
                this.UpdateOneSec();
                this.m_TimeDelta -= 1f;
            }
        }
    }

    /// <summary>
    /// When the buff timer reaches 0, the icon is hidden and the bonus label is reset to 0%. The
    /// time label is refreshed only while the timer was running.
    /// </summary>
    private void UpdateOneSec()
    {
        this.UpdateBattleTime();
        if (this.bufferTime > 0)
        {
            this.bufferTime--;
            if (this.bufferTime <= 0)
            {
                this.bufferTime = 0;
                this.m_TimeGo.SetActive(false);
                this.m_bufferAddVealLb.text = "0%";
            }
            this.m_bufferTimeLb.text = UIHelper.FormatSecs1(this.bufferTime, "-");
        }
    }

    /// <summary>
    /// Scene states whose numeric value is below 3 ask for confirmation first. Either path runs the
    /// same NPC script and then closes the panel.
    /// </summary>
    public void LeaveScene()
    {
        if ((int)this.currentSceneState < 3)
        {
            DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"), delegate (GameObject sv)
            {
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                this.Close();
            }, null, string.Empty, string.Empty, true, -1, null, null, true);
        }
        else
        {
            GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            this.Close();
        }
    }

    public override void Close()
    {
        if (this.m_bIsOpen && FightTeamPKInfoLogic.allActiveMonsterData != null)
        {
            List<KingOfBattleActiveMonster> listMonster = FightTeamPKInfoLogic.allActiveMonsterData.listMonster;
            if (listMonster != null)
            {
                listMonster.Clear();
                listMonster = null;
            }
            FightTeamPKInfoLogic.allActiveMonsterData = null;
        }
        base.Close();
    }
}
