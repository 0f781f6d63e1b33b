/*
 * Drives the team overview window: it loads the layout, binds its buttons and labels, then fills
 * the member slots, target name, level range and team experience bar from the current team data in
 * Global.Data. OnUILoadFinish collects the member slots before SetTeamData places the leader in
 * slot 0 and the others after it. SetTeamData then refreshes the applicant dot, button visibility
 * and experience bar. Button handlers mostly forward requests to TeamUIManager after checking
 * leadership, scene and feature gates. The hurry-up and call-up cooldowns are static counters that
 * named timers lower once a second, and Update redraws both buttons from them.
 */
using Server.Data;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

public class TeamShowUILogic : TMUIBase
{
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_HelpBtn = "HelpBtn";
    protected const string n_EditBtn = "EditBtn";
    protected const string n_LeaveTeamBtn = "LeaveTeamBtn";
    protected const string n_StartFightBtn = "StartFightBtn";
    protected const string n_HurryBtn = "HurryBtn";
    protected const string n_TeamApplyBtn = "TeamApplyBtn";
    protected const string n_CallUpBtn = "CallUpBtn";
    protected const string n_AutoMatchBtn = "AutoMatchBtn";
    protected const string n_CancelMatchBtn = "CancelMatchBtn";
    protected const string n_TargetValLb = "TargetValLb";
    protected const string n_LvValLb = "LvValLb";
    protected const string n_ExpAddLb = "ExpAddLb";
    protected const string n_Slider = "Slider";
    protected const string n_GridObj = "GridObj";
    protected const string n_HelpPanel = "HelpPanel";
    protected const string n_Collider = "Collider";
    protected const string n_TopObj = "TopObj";
    protected TMButton m_CloseBtn;
    protected TMButton m_HelpBtn;
    protected TMButton m_EditBtn;
    protected TMButton m_LeaveTeamBtn;
    protected TMButton m_StartFightBtn;
    protected TMButton m_HurryBtn;
    protected TMButton m_TeamApplyBtn;
    protected TMButton m_CallUpBtn;
    protected TMButton m_AutoMatchBtn;
    protected TMButton m_CancelMatchBtn;
    protected UILabel m_TargetValLb;
    protected UILabel m_LvValLb;
    protected UILabel m_ExpAddLb;
    protected UISlider m_Slider;
    protected UIGrid m_GridObj;
    protected GameObject m_HelpPanel;
    protected GameObject m_Collider;
    protected GameObject m_TopObj;

    /// <summary>
    /// Filled in child order by OnUILoadFinish, and indexed by position in SetTeamData, so slot 0
    /// is always the leader slot.
    /// </summary>
    private List<TeamShowMemberItem> m_MembersItems;

    /// <summary>
    /// The team data last passed to SetTeamData. The start-fight and match handlers read it.
    /// </summary>
    private CopyTeamData m_Data;

    /// <summary>
    /// Set from the current scene in OnUILoadFinish. Any value other than OutSide means the player
    /// is inside a special instance, and the edit button then refuses to open the modify window.
    /// </summary>
    private TeamUIManager.TeamTargetType specifyType = TeamUIManager.TeamTargetType.OutSide;

    private static readonly int HURRY_UP_INTERVAL = 15;
    public static readonly string HurryUpCDTimerName = "TeamHurryUpCD";

    /// <summary>
    /// Static so the countdown keeps running after this window closes. A reopened window shows the
    /// remaining seconds instead of a ready button.
    /// </summary>
    public static int HurryUpCD;

    private static readonly int CALL_UP_INTERVAL = 20;
    public static readonly string CallUpCDTimerName = "TeamCallUpCD";

    /// <summary>
    /// Static for the same reason as HurryUpCD. It is set to CALL_UP_INTERVAL and lowered by the
    /// CallUpCDTimerName timer.
    /// </summary>
    public static int CallUpCD;

    public TeamShowUILogic()
    {
        m_MembersItems = new List<TeamShowMemberItem>();
        specifyType = TeamUIManager.TeamTargetType.OutSide;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TeamNewShow;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        // Opening an already open window closes it first, so the layout is loaded again and every
        // slot is rebuilt from current data.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_TEAM_SHOW_PATH);
        OpenForm();
        // Any pending team invite or join request hints are dropped, because this window now shows
        // the team itself.
        HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (hintQueueUILogic != null)
        {
            hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.TeamInvite, false);
            hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.TeamRequest, false);
        }
    }

    public override void Close()
    {
        if (aTmUIPanel != null)
        {
            // Coroutines run on the panel object, so they are stopped here before the base close
            // tears the panel down.
            aTmUIPanel.StopAllCoroutines();
        }
        base.Close();
    }

    /// <summary>
    /// If the layout failed to load, the window closes without binding anything. Otherwise it
    /// fetches each widget by its child name and wires every button to its handler. A click on the
    /// collider hides the help panel again. For languages other than zh when Context.IsDNY is set,
    /// the help label grows in height to fit longer text.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            Close();
            return;
        }
        m_CloseBtn = GetTMButton("CloseBtn");
        m_HelpBtn = GetTMButton("HelpBtn");
        m_EditBtn = GetTMButton("EditBtn");
        m_LeaveTeamBtn = GetTMButton("LeaveTeamBtn");
        m_StartFightBtn = GetTMButton("StartFightBtn");
        m_HurryBtn = GetTMButton("HurryBtn");
        m_TeamApplyBtn = GetTMButton("TeamApplyBtn");
        m_CallUpBtn = GetTMButton("CallUpBtn");
        m_AutoMatchBtn = GetTMButton("AutoMatchBtn");
        m_CancelMatchBtn = GetTMButton("CancelMatchBtn");
        m_TargetValLb = GetLabel("TargetValLb");
        m_LvValLb = GetLabel("LvValLb");
        m_ExpAddLb = GetLabel("ExpAddLb");
        m_Slider = GetSlider("Slider");
        m_GridObj = GetGrid("GridObj");
        m_HelpPanel = GetGameObject("HelpPanel");
        m_Collider = GetGameObject("Collider");
        m_TopObj = GetGameObject("TopObj");
        m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        m_HelpBtn.MouseLeftButtonUp = OnHelpBtnClick;
        m_EditBtn.MouseLeftButtonUp = OnEditBtnClick;
        m_LeaveTeamBtn.MouseLeftButtonUp = OnLeaveTeamBtnClick;
        m_StartFightBtn.MouseLeftButtonUp = OnStartFightBtnClick;
        m_HurryBtn.MouseLeftButtonUp = OnHurryBtnClick;
        m_TeamApplyBtn.MouseLeftButtonUp = OnTeamApplyBtnClick;
        m_CallUpBtn.MouseLeftButtonUp = OnCallUpBtnClick;
        m_AutoMatchBtn.MouseLeftButtonUp = OnAutoMatchBtnClick;
        m_CancelMatchBtn.MouseLeftButtonUp = OnCancelMatchBtnClick;
        UIEventListener.Get(m_Collider).onClick = delegate
        {
            m_HelpPanel.SetActive(false);
        };
        if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
        {
            m_HelpPanel.transform.Find("HelpLb").gameObject.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        }
    }

    protected override void InitializeComponent_Local()
    {
        // These fixed positions and the 700 width replace the layout's own values for the top bar,
        // help button and edit button.
        m_HelpBtn.transform.localPosition = new Vector3(-520f, 208f, 0f);
        m_TopObj.GetComponent<UISprite>().width = 700;
        m_TopObj.transform.localPosition = new Vector3(-130f, 206f, 0f);
        m_EditBtn.transform.localPosition = new Vector3(337f, 1f, 0f);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Collects the member slots in child order. The first child is the leader slot, which is
        // why only index 0 shows the leader flag. SetTeamData indexes this list by position, so it
        // must be filled before that call. The slots of an earlier opening went with its layout.
        m_MembersItems.Clear();
        int childCount = m_GridObj.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = m_GridObj.transform.GetChild(i);
            TeamShowMemberItem component = child.GetComponent<TeamShowMemberItem>();
            NetAtlasManagerEx.SetAtlasAndSprite(component.leaderFlag, "local_Atlas", "DuiZhang2");
            component.leaderFlag.SetActive(i == 0);
            m_MembersItems.Add(component);
        }
        // Global.Data.CurrentCopyTeamData may be null here, and in that case SetTeamData closes
        // the window at once.
        SetTeamData(Global.Data.CurrentCopyTeamData);
        UpdateHurryUpCD();
        SceneUIClasses mapSceneUIClass = Global.GetMapSceneUIClass(-1);
        SceneUIClasses sceneUIClasses = mapSceneUIClass;
        // The value is reset before the switch, so a scene that is not listed falls back to
        // OutSide rather than keeping the value from an earlier opening.
        specifyType = TeamUIManager.TeamTargetType.OutSide;
        switch (sceneUIClasses)
        {
            case SceneUIClasses.Demon:
                specifyType = TeamUIManager.TeamTargetType.DevilSquarl;
                break;
            case SceneUIClasses.BloodCastle:
                specifyType = TeamUIManager.TeamTargetType.BloodCastle;
                break;
            case SceneUIClasses.KaLiMaTemple:
                specifyType = TeamUIManager.TeamTargetType.KaLiMa;
                break;
            case SceneUIClasses.KFMiJiShouHuFuBen:
                specifyType = TeamUIManager.TeamTargetType.WolfSoul;
                break;
            case SceneUIClasses.GuZhanChang:
                specifyType = TeamUIManager.TeamTargetType.GuZhanChang;
                break;
        }
        m_TopObj.SetActive(true);
    }

    /// <summary>
    /// The cooldown labels are redrawn on every update, so they follow the static counters even
    /// while nothing else changes.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        UpdateHurryUpCD();
    }

    /// <summary>
    /// A counter above zero disables its button and formats the remaining seconds into the label.
    /// Zero or below counts as ready. For example, HurryUpCD of 7 shows the cooldown text with 7
    /// and a grey button, while 0 or -3 both show the normal label.
    /// </summary>
    private void UpdateHurryUpCD()
    {
        if (HurryUpCD > 0)
        {
            m_HurryBtn.Label.text = string.Format(TMLocalization.Get("STR_CUICU6816"), HurryUpCD);
            m_HurryBtn.isEnabled = false;
        }
        else
        {
            m_HurryBtn.Label.text = TMLocalization.Get("STR_CUICU1008");
            m_HurryBtn.isEnabled = true;
        }
        if (CallUpCD > 0)
        {
            m_CallUpBtn.Label.text = string.Format(TMLocalization.Get("STR_ZHENGZHAODUIYOU6817"), CallUpCD);
            m_CallUpBtn.isEnabled = false;
        }
        else
        {
            m_CallUpBtn.Label.text = TMLocalization.Get("STR_ZHENGZHAODUIYOU1009");
            m_CallUpBtn.isEnabled = true;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    private void OnHelpBtnClick(GameObject go)
    {
        m_HelpPanel.SetActive(true);
    }

    private void OnEditBtnClick(GameObject go)
    {
        // Only the leader may edit the team, and only outside the special instances that
        // OnUILoadFinish detected.
        if (!TeamUIManager.IsMeLeader)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGCAIYOU5465"));
        }
        else if (specifyType != TeamUIManager.TeamTargetType.OutSide)
        {
            Super.HintMainText(TMLocalization.Get("STR_TESHUFUBENZHONGWU6818"));
        }
        else
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewModify, true, false, true, true);
        }
    }

    private void OnLeaveTeamBtnClick(GameObject go)
    {
        string content = TMLocalization.Get("STR_SHIFOUQUEDINGLIKAI6819");
        UIEventListener.VoidDelegate onSure = delegate
        {
            TeamUIManager.RequestLeaveTeam(true);
        };
        // Nothing is sent until the player confirms. Cancel passes no handler and leaves the team
        // unchanged.
        DalbeNo.MessageBox(content, onSure, null, null, TMLocalization.Get("STR_Common_Sure"), TMLocalization.Get("STR_Common_Cancel"));
    }

    private void OnStartFightBtnClick(GameObject go)
    {
        if (m_Data == null)
        {
            Debug.LogError("组队数据为NULL");
            return;
        }
        // Targets 4 and 5 refuse to start while the player already stands in the BloodCastle or
        // Demon scene respectively. Other targets skip this check.
        if (TeamUIManager.CurTeamTarget == 4)
        {
            if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.BloodCastle)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIZAIHUODONGCHANGJING6820"));
                return;
            }
        }
        else if (TeamUIManager.CurTeamTarget == 5 && Global.GetMapSceneUIClass(-1) == SceneUIClasses.Demon)
        {
            Super.HintMainText(TMLocalization.Get("STR_YIZAIHUODONGCHANGJING6820"));
            return;
        }
        // A one-member team gets a confirmation box whose confirm sends the enter request
        // directly. This path bypasses the feature gates and the consume dialog in
        // handlerStartFightBtnEvent.
        if (m_Data.TeamRoles.Count == 1)
        {
            string content = TMLocalization.Get("STR_DUIWUNEIZHIYOUYI6821");
            UIEventListener.VoidDelegate onSure = delegate
            {
                TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.Yes);
            };
            DalbeNo.MessageBox(content, onSure, null,string.Empty, string.Empty,true);
        }
        else
        {
            handlerStartFightBtnEvent();
        }
    }

    /// <summary>
    /// Each target group is first checked against its own feature id. Global.IsForbidFun returns
    /// true when the feature is blocked, and the method then stops without sending anything. For
    /// example, target 10 falls in the 6 to 16 range and is checked against 3030 only.
    /// </summary>
    private void handlerStartFightBtnEvent()
    {
        if ((6 <= TeamUIManager.CurTeamTarget && TeamUIManager.CurTeamTarget <= 16) || (51 <= TeamUIManager.CurTeamTarget && TeamUIManager.CurTeamTarget <= 55))
        {
            if (Global.IsForbidFun(3030, true))
            {
                return;
            }
        }
        if (TeamUIManager.CurTeamTarget == 4 && Global.IsForbidFun(2900, true))
        {
            return;
        }
        if (TeamUIManager.CurTeamTarget == 5 && Global.IsForbidFun(2901, true))
        {
            return;
        }
        if (TeamUIManager.CurTeamTarget == 21 && Global.IsForbidFun(6004, true))
        {
            return;
        }
        if (TeamUIManager.CurTeamTarget == 22 && Global.IsForbidFun(302, true))
        {
            return;
        }
        if (TeamUIManager.CurTeamTarget == 23 && Global.IsForbidFun(303, true))
        {
            return;
        }
        if (TeamUIManager.CurTeamTarget == 50 && Global.IsForbidFun(57, true))
        {
            return;
        }
        // Targets 4 and 5 make the leader pass through a consume-goods dialog before entering.
        // Members, and all other targets, confirm at once.
        if (TeamUIManager.CurTeamTarget == 4 || TeamUIManager.CurTeamTarget == 5)
        {
            if (TeamUIManager.IsMeLeader)
            {
                // Target 4 maps to BloodCastle. Because the outer check allows only 4 or 5, any
                // other value here is 5 and maps to DevilSquare.
                ActivityTeamType activityTeamType = ((TeamUIManager.CurTeamTarget != 4) ? ActivityTeamType.DevilSquare : ActivityTeamType.BloodCastle);
                ActivityTeamType teamType = activityTeamType;
                ShowConsumeGoodDialogAction onAction = delegate(ActivityAllVO activityAllVo, byte actionEvent)
                {
                    // Dialog results 1 and 3 confirm the enter request. Results 2 and 4 do
                    // nothing, so the team stays out.
                    switch (actionEvent)
                    {
                        case 1:
                            TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.Yes);
                            break;
                        case 2:
                            break;
                        case 3:
                            TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.Yes);
                            break;
                        case 4:
                            break;
                    }
                };
                TeamUIManager.ShowConsumeGoodDialog(teamType, onAction);
            }
            else
            {
                TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.Yes);
            }
        }
        else
        {
            TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.Yes);
        }
    }

    private void OnHurryBtnClick(GameObject go)
    {
        // Clicks during the cooldown are ignored here as well as by the disabled button, so the
        // request is sent at most once per interval.
        if (HurryUpCD <= 0)
        {
            TeamUIManager.RequestLeaderHurryUp();
            StartCountDown();
        }
    }

    private void StartCountDown()
    {
        // The counter is set before the timer starts, so the next UpdateHurryUpCD already shows 15
        // and disables the button.
        HurryUpCD = HURRY_UP_INTERVAL;
        // The timer is looked up by name and a new one is created only if none is found. Its Tick
        // is reassigned on each start, so a new instance of this window drives the same static
        // counter.
        DispatcherTimer dispatcherTimer = DispatcherTimerDriver.GetTimer(HurryUpCDTimerName);
        if (dispatcherTimer == null)
        {
            dispatcherTimer = new DispatcherTimer(HurryUpCDTimerName);
        }
        dispatcherTimer.Interval = TimeSpan.FromSeconds(1.0);
        dispatcherTimer.Tick = HurryUpCDTick;
        dispatcherTimer.Start();
        Super.HintMainText(TMLocalization.Get("STR_CUICUCHENGGONGQINGDENG6822"));
    }

    private void HurryUpCDTick(object sender, EventArgs args)
    {
        // Each one-second tick lowers the shared counter by one. After 15 ticks it reaches 0 and
        // UpdateHurryUpCD enables the button again.
        HurryUpCD--;
    }

    /// <summary>
    /// This mirrors StartCountDown for the call-up button with a 20-second interval, but shows no
    /// hint of its own. OnCallUpBtnClick shows its success hint before calling this.
    /// </summary>
    private void StartCallCountDown()
    {
        CallUpCD = CALL_UP_INTERVAL;
        DispatcherTimer dispatcherTimer = DispatcherTimerDriver.GetTimer(CallUpCDTimerName);
        if (dispatcherTimer == null)
        {
            dispatcherTimer = new DispatcherTimer(CallUpCDTimerName);
        }
        dispatcherTimer.Interval = TimeSpan.FromSeconds(1.0);
        dispatcherTimer.Tick = CallUpCDTick;
        dispatcherTimer.Start();
    }

    private void CallUpCDTick(object sender, EventArgs args)
    {
        CallUpCD--;
    }

    private void OnTeamApplyBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewApplyList, true, false, true, true);
    }

    private void OnCallUpBtnClick(GameObject go)
    {
        // The recruitment message is only sent when the current team target has a table entry.
        TeamTargetListVO dataByType = TeamTargetListVO.GetDataByType(Global.Data.CurrentCopyTeamData.TeamTargetType);
        if (dataByType == null)
        {
            return;
        }
        string text = m_TargetValLb.text;
        long teamID = Global.Data.CurrentCopyTeamData.TeamID;
        // The chat text wraps the shown target name and level range in coloured font tags. It then
        // embeds a token carrying the team id and raw level bounds: team 123 with levels 50 to 80
        // yields ｛CallTeam_123,50,80_End｝ followed by the apply text and ｛-｝.
        string text2 = TMTools.GetString("<font color=#52c5e1>【", text, "】</font>", TMLocalization.Get("STR_KAIZUDENGJI6823"), "<font color=#52c5e1>【", Global.SetLevel(Global.Data.CurrentCopyTeamData.MinLevel), " - ", Global.SetLevel(Global.Data.CurrentCopyTeamData.MaxLvl), "】</font>", "｛", "CallTeam", "_", teamID, ",", Global.Data.CurrentCopyTeamData.MinLevel, ",", Global.Data.CurrentCopyTeamData.MaxLvl, "_", "End", "｝", TMLocalization.Get("STR_SHENQINGRUDUI6824"), "｛-｝");
        if (Context.IsMultiLanguage)
        {
            // In multi-language builds the two phrases are sent as ~STR+key~ markers instead of
            // localized text.
            text2 = TMTools.GetString("<font color=#52c5e1>【", text, "】</font>", "~STR+KAIZUDENGJI6823~", "<font color=#52c5e1>【", Global.SetLevel(Global.Data.CurrentCopyTeamData.MinLevel), " - ", Global.SetLevel(Global.Data.CurrentCopyTeamData.MaxLvl), "】</font>", "｛", "CallTeam", "_", teamID, ",", Global.Data.CurrentCopyTeamData.MinLevel, ",", Global.Data.CurrentCopyTeamData.MaxLvl, "_", "End", "｝", "~STR+SHENQINGRUDUI6824~", "｛-｝");
        }
        // After filtering, the 【】 brackets are swapped for 『』 in the final chat text.
        text2 = Global.ReplaceFilterFileds(text2);
        text2 = Global.StringReplaceAll(text2, "【", "『");
        text2 = Global.StringReplaceAll(text2, "】", "』");
        // The message goes out on chat channel 2 under the player's formatted role name, and the
        // call-up cooldown starts only after sending.
        GameInstance.Game.SpriteSendChat(2, Global.FormatRoleName(Global.Data.roleData), string.Empty, text2, ChatType.TextOrSymbol);
        Super.HintMainText(TMLocalization.Get("STR_ZHENGZHAOCHENGGONG6825"));
        StartCallCountDown();
    }

    private void OnAutoMatchBtnClick(GameObject go)
    {
        // A team already at TEAM_MAX_PLAYER members cannot start matching. With no current team
        // data the match request is still sent.
        if (Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.TeamRoles.Count >= TeamUIManager.TEAM_MAX_PLAYER)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANDUIWUYIMAN6826"));
        }
        else
        {
            TeamUIManager.RequestAutoMatchRole(m_Data.TeamTargetType, TeamUIManager.NewTeamAutoMatchState.Matching);
        }
    }

    private void OnCancelMatchBtnClick(GameObject go)
    {
        TeamUIManager.RequestAutoMatchRole(m_Data.TeamTargetType, TeamUIManager.NewTeamAutoMatchState.NotMatch);
    }

    /// <summary>
    /// The member count stays 0 when there is no team. The cast to float keeps the fill from
    /// becoming integer division, which would give 0 for any count below the maximum. With 3 nearby
    /// members the slider shows 3 divided by TEAM_MAX_PLAYER, and the label shows the rate
    /// TeamUIManager returns for 3, such as +10%.
    /// </summary>
    public void UpdateTeamExp()
    {
        int num = 0;
        if (TeamUIManager.HasTeam)
        {
            num = TeamUIManager.GetTeamNearMemberCount();
        }
        m_Slider.value = num / (float)TeamUIManager.TEAM_MAX_PLAYER;
        int teamExpUpRate = TeamUIManager.GetTeamExpUpRate(num);
        m_ExpAddLb.text = string.Format("+{0}%", teamExpUpRate);
    }

    public void SetTeamData(CopyTeamData data)
    {
        // The data is stored before the null check, so a null call also clears m_Data for the
        // handlers that read it.
        m_Data = data;
        if (data == null)
        {
            Close();
            return;
        }
        bool flag = false;
        // Members before the leader are shifted one slot right to leave slot 0 free, and members
        // after the leader keep their own index. For example, roles [A, Leader, B] give A to slot
        // 1, Leader to slot 0 and B to slot 2.
        for (int i = 0; i < data.TeamRoles.Count; i++)
        {
            if (data.TeamRoles[i].RoleID == data.LeaderRoleID)
            {
                m_MembersItems[0].SetData(data.TeamRoles[i]);
                NetAtlasManagerEx.SetAtlasAndSprite(m_MembersItems[0].leaderFlag, "local_Atlas", "DuiZhang2");
                m_MembersItems[0].leaderFlag.SetActive(true);
                flag = true;
            }
            else if (!flag)
            {
                m_MembersItems[i + 1].SetData(data.TeamRoles[i]);
            }
            else
            {
                m_MembersItems[i].SetData(data.TeamRoles[i]);
            }
            m_MembersItems[i].SetMenuDepth(aUIPanel.depth + 2);
        }
        // Slots past the member count are cleared with null data, so a member who left no longer
        // shows.
        for (int j = data.TeamRoles.Count; j < m_MembersItems.Count; j++)
        {
            m_MembersItems[j].SetData(null);
        }
        SetTargetData(data.TeamTargetType, data.MinLevel, data.MaxLvl);
        RefreshApplyBtn();
        RefreshMatchState();
        UpdateTeamExp();
    }

    public void RefreshApplyBtn()
    {
        Transform transform = m_TeamApplyBtn.transform.FindChild("redPoint");
        // The red dot shows only when at least one join application is pending. A null list counts
        // as none.
        transform.gameObject.SetActive(TeamUIManager.TeamApplyRoleData != null && TeamUIManager.TeamApplyRoleData.Count > 0);
    }

    /// <summary>
    /// The label shows the parent group name, a dash, then the target name. For example, a target
    /// named B in a group whose parent is A shows A-B. A target that is its own group parent shows
    /// only B. An unknown target leaves both labels unchanged.
    /// </summary>
    public void SetTargetData(int target, int minLv, int maxLv)
    {
        TeamTargetListVO dataByType = TeamTargetListVO.GetDataByType(target);
        if (dataByType != null)
        {
            string text = string.Empty;
            if (dataByType.Group > 0)
            {
                TeamTargetListVO parentDataByGroupID = TeamTargetListVO.GetParentDataByGroupID(dataByType.Group);
                if (parentDataByGroupID != null && parentDataByGroupID.ID != dataByType.ID)
                {
                    text = parentDataByGroupID.NameWithoutParam;
                }
            }
            if (!string.IsNullOrEmpty(text))
            {
                text += "-";
            }
            m_TargetValLb.text = text + dataByType.NameWithoutParam;
            m_LvValLb.text = string.Format(TMLocalization.Get("STR_DENGJI455"), Global.SetLevel(minLv, true, true), Global.SetLevel(maxLv, true, true));
        }
    }

    /// <summary>
    /// The view is redrawn from TeamUIManager.MatchState.
    /// </summary>
    public void SetMatchState(TeamUIManager.NewTeamAutoMatchState state)
    {
        RefreshMatchState();
    }

    private void RefreshMatchState()
    {
        // Apply and call-up are leader-only. Start-fight is leader-only, hidden for targets 1, 17
        // and 18, and always hidden in the LostTower scene. Hurry shows only for non-leaders, and
        // not for targets 1 and 17.
        bool isMeLeader = TeamUIManager.IsMeLeader;
        m_TeamApplyBtn.gameObject.SetActive(isMeLeader);
        m_CallUpBtn.gameObject.SetActive(isMeLeader);
        m_StartFightBtn.gameObject.SetActive(isMeLeader && TeamUIManager.CurTeamTarget != 1 && TeamUIManager.CurTeamTarget != 17 && TeamUIManager.CurTeamTarget != 18);
        SceneUIClasses mapSceneUIClass = Global.GetMapSceneUIClass(-1);
        if (mapSceneUIClass == SceneUIClasses.LostTower)
        {
            m_StartFightBtn.gameObject.SetActive(false);
        }
        m_HurryBtn.gameObject.SetActive(!isMeLeader && TeamUIManager.CurTeamTarget != 1 && TeamUIManager.CurTeamTarget != 17);
        if (isMeLeader)
        {
            // The leader sees either the match or the cancel button depending on match state. Any
            // other state leaves both buttons as they were.
            if (TeamUIManager.MatchState == TeamUIManager.NewTeamAutoMatchState.NotMatch)
            {
                m_AutoMatchBtn.gameObject.SetActive(true);
                m_CancelMatchBtn.gameObject.SetActive(false);
            }
            else if (TeamUIManager.MatchState == TeamUIManager.NewTeamAutoMatchState.Matching)
            {
                m_AutoMatchBtn.gameObject.SetActive(false);
                m_CancelMatchBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            m_AutoMatchBtn.gameObject.SetActive(false);
            m_CancelMatchBtn.gameObject.SetActive(false);
        }
        for (int i = 0; i < m_MembersItems.Count; i++)
        {
            m_MembersItems[i].SetMatchState(TeamUIManager.MatchState);
        }
        // The nearest grid above the cancel button is repositioned, so the buttons left visible
        // close up the gaps left by hidden ones.
        UIGrid uIGrid = NGUITools.FindInParents<UIGrid>(m_CancelMatchBtn.gameObject);
        if ((bool)uIGrid)
        {
            uIGrid.Reposition();
        }
    }
}
