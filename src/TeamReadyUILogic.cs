/*
 * Shows the team's ready check before entering a copy. Once the layout loads, InitData fills one
 * row per team role, puts the leader in the first row and picks the leader or member button group.
 * SetData then receives each confirmation state and marks roles ready or refused. Update drives a
 * per-second countdown that refreshes the timer label and slider from the state's start and end
 * times. It also drives a separate timer that closes the window shortly after any refusal. The Yes
 * and No buttons send the player's answer through TeamUIManager.
 */
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using com.tencent.pandora;

public class TeamReadyUILogic : TMUIBase
{
    /// <summary>
    /// Rows are gathered from the grid's children in InitializeComponent. InitData reserves index 0
    /// for the leader and writes roles before the leader to index i+1, so the grid must hold a row
    /// for every role.
    /// </summary>
    private System.Collections.Generic.List<TeamReadyRoleItem> m_ItemUIs = new System.Collections.Generic.List<TeamReadyRoleItem>();

    //---------------------节点声明-------------------//
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_YesBtn = "YesBtn";
    protected const string n_NoBtn = "NoBtn";
    protected const string n_TitleLb = "TitleLb";
    protected const string n_TimeLb = "TimeLb";
    protected const string n_mask = "mask";
    protected const string n_LeaderGo = "LeaderGo";
    protected const string n_MemberGo = "MemberGo";
    protected const string n_Slider = "Slider";
    protected const string n_GridObj = "GridObj";

    //---------------------组件声明-------------------//
    protected TMButton m_CloseBtn;
    protected TMButton m_YesBtn;
    protected TMButton m_NoBtn;
    protected UILabel m_TitleLb;
    protected UILabel m_TimeLb;
    protected UnityEngine.GameObject m_mask;
    protected UnityEngine.GameObject m_LeaderGo;
    protected UnityEngine.GameObject m_MemberGo;
    protected UISlider m_Slider;
    protected UIGrid m_GridObj;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TeamNewReady;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    /// <summary>
    /// An already open window is closed first, which stops its coroutines and clears any pending
    /// refusal close, before the layout is loaded again.
    /// </summary>
    public override void Open()
    {
        if (this.isOpen())
        {
            this.Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_TEAM_READY_PATH);
        OpenForm();
    }

    public override void Close()
    {
        // Clearing the flag stops Update from calling Close again on every later frame once the
        // refusal countdown has run out, and keeps an old countdown from closing a reopened
        // window.
        delayToCloseFlag = false;
        if (null != aTmUIPanel)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        base.Close();
    }

    //初始化组件
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
            
        m_CloseBtn = GetTMButton(n_CloseBtn);
        m_YesBtn = GetTMButton(n_YesBtn);
        m_NoBtn = GetTMButton(n_NoBtn);
        m_TitleLb = GetLabel(n_TitleLb);
        m_TimeLb = GetLabel(n_TimeLb);
        m_mask = GetGameObject(n_mask);
        m_LeaderGo = GetGameObject(n_LeaderGo);
        m_MemberGo = GetGameObject(n_MemberGo);
        m_Slider = GetSlider(n_Slider);
        m_GridObj = GetGrid(n_GridObj);

        // 每次打开都重新加载界面: 上一次的队员位已随旧界面销毁
        m_ItemUIs.Clear();
        int childCount = m_GridObj.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            UnityEngine.GameObject obj = m_GridObj.transform.GetChild(i).gameObject;
            m_ItemUIs.Add(obj.GetComponent<TeamReadyRoleItem>());
        }
    }

    //界面加载完毕
    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_CloseBtn.MouseLeftButtonUp = new ButtonUpEventHandler(OnCloseBtnClick);
        m_YesBtn.MouseLeftButtonUp = new ButtonUpEventHandler(OnYesBtnClick);
        m_NoBtn.MouseLeftButtonUp = new ButtonUpEventHandler(OnNoBtnClick);
        // Rows are reset and filled from the current team data only after the button handlers are
        // attached.
        InitData();
    }

    public const float DELAY_TO_CLOSE_TIME = 2f;

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // Only SetData turns m_CountTime on, so the countdown waits for the first confirmation
        // state.
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            // Subtracting one instead of zeroing keeps the leftover fraction. With ticks of 0.4 s,
            // the sum reaches 1.2 on the third frame, UpdateOneSec runs, and 0.2 carries into the
            // next second.
            if (m_TimeDelta > 1)
            {
                UpdateOneSec();
                m_TimeDelta--;
            }
        }
        if (delayToCloseFlag)
        {
            // Counts down the DELAY_TO_CLOSE_TIME set by StartDelayToClose. Close then clears the
            // flag.
            if (delayTimeToClose > 0f)
            {
                delayTimeToClose -= deltaTime;
            }
            else
            {
                Close();
            }
        }
    }

    NewTeamMemberConfirmState m_ConfirmData;
    protected float m_TimeDelta;
    protected bool m_CountTime = false;
    void UpdateOneSec()
    {
        if (null == m_ConfirmData)
        {
            return;
        }
        // Times are in milliseconds and are divided down to whole seconds. An end time 7500 ms
        // ahead over a 10000 ms window gives leftTime 7 and totalTime 10, so the slider shows 0.7.
        // Division truncates toward zero, so Close runs only once the end time is at least one
        // full second past.
        long leftTime = (m_ConfirmData.ConfirmEndTime - AldaRix.GameEngine.Logic.Global.GetCorrectLocalTime()) / 1000;
        long totalTime = (m_ConfirmData.ConfirmEndTime - m_ConfirmData.ConfirmStartTime) / 1000;
        if (leftTime < 0)
        {
            Close();
        }
        else
        {
            m_TimeLb.text = UIHelper.FormatSecs(leftTime, "-");
            m_Slider.value = leftTime / (float)totalTime;
        }
    }

    private void InitData()
    {
        // Rows are reused, so every row is hidden and the slider is reset; only rows for the
        // current roles are shown again below.
        m_Slider.value = 1;
        m_ItemUIs.ForEach(e => {
            e.gameObject.SetActive(false);
        });
        var captainInListFirstFlag = false;
        // For roles [A, B, Leader], A goes to row 1, B to row 2 and the leader to row 0. Once the
        // leader is placed, later roles keep their own index, so [Leader, A, B] maps to rows 0, 1
        // and 2. Rows 0 to Count-1 are then shown as not ready.
        for (int i = 0; i < Global.Data.CurrentCopyTeamData.TeamRoles.Count; i++)
        {
            if (Global.Data.CurrentCopyTeamData.TeamRoles[i].RoleID == Global.Data.CurrentCopyTeamData.LeaderRoleID)
            {
                m_ItemUIs[0].SetData(Global.Data.CurrentCopyTeamData.TeamRoles[i]);
                captainInListFirstFlag = true;
            }
            else
            {
                if (!captainInListFirstFlag)
                {
                    m_ItemUIs[i + 1].SetData(Global.Data.CurrentCopyTeamData.TeamRoles[i]);
                }
                else
                {
                    m_ItemUIs[i].SetData(Global.Data.CurrentCopyTeamData.TeamRoles[i]);
                }
            }
            m_ItemUIs[i].gameObject.SetActive(true);
            m_ItemUIs[i].SetReadyState(TeamReadyRoleItem.TeamRoleReadyState.NoReady);
        }

        // SetData later switches to the leader group once the local role has confirmed.
        if (TeamUIManager.IsMeLeader)
        {
            m_LeaderGo.SetActive(true);
            m_MemberGo.SetActive(false);
        }
        else
        {
            m_LeaderGo.SetActive(false);
            m_MemberGo.SetActive(true);
        }

        TeamTargetListVO cfg = TeamTargetListVO.GetDataByType(Global.Data.CurrentCopyTeamData.TeamTargetType);
        if (null != cfg)
        {
            string teamTargetName = cfg.NameStr;
            // A name containing a dash is shown alone. Otherwise the minimum and maximum levels
            // are appended, each bound getting the [ffffff] tag when it is 400 or more and the
            // title color otherwise.
            if (teamTargetName.Contains("-"))
            {
                m_TitleLb.text = string.Format("[8DACC8]{0}[-]", teamTargetName);
            }
            else
            {
                m_TitleLb.text = string.Format("[8dacc8]{0}[-]  {1}[-]-{2}[-]", teamTargetName,
                    (Global.Data.CurrentCopyTeamData.MinLevel >= 400 ? "[ffffff]" : "[8dacc8]") + Global.SetLevel(Global.Data.CurrentCopyTeamData.MinLevel),
                    (Global.Data.CurrentCopyTeamData.MaxLvl >= 400 ? "[ffffff]" : "[8dacc8]") + Global.SetLevel(Global.Data.CurrentCopyTeamData.MaxLvl));
            }
        }
    }

    public void SetData(NewTeamMemberConfirmState data)
    {
        // The state and counting flag are stored before the null check, and a null state closes
        // the window.
        m_ConfirmData = data;
        m_CountTime = true;
        if (null == data)
        {
            Close();
            return;
        }

        // A refusal takes precedence over everything else. The refusing rows are marked, the
        // member buttons are hidden and a delayed close is scheduled. The flag check keeps
        // repeated updates from restarting that delay.
        if (data.DeniedRoles != null && data.DeniedRoles.Count > 0)
        {
            if (!delayToCloseFlag)
            {
                StartDelayToClose();
                m_MemberGo.SetActive(false);
                var itemFound = m_ItemUIs.FindAll(item => item.Data != null && data.DeniedRoles.ContainsKey(item.Data.RoleID));
                if (itemFound != null)
                {
                    itemFound.ForEach(e => {
                        e.SetReadyState(TeamReadyRoleItem.TeamRoleReadyState.Refuse);
                    });
                }
            }
            return;
        }

        // A state that arrives after its end time shows a hint and closes the window without
        // touching the rows.
        if (Global.GetCorrectLocalTime() > data.ConfirmEndTime)
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGQIUJINRUFUBEN6814"), 0,
                MainHintLogic.HintIconType.Goods);
            Close();
            return;
        }
        for (int i = 0; i < m_ItemUIs.Count; i++)
        {
            // Empty or hidden rows are skipped, so only roles placed by InitData get a ready
            // state.
            if (m_ItemUIs[i].Data == null || !m_ItemUIs[i].gameObject.activeSelf)
                continue;
            if (data.ConfirmRoles.ContainsKey(m_ItemUIs[i].Data.RoleID))
            {
                m_ItemUIs[i].SetReadyState(TeamReadyRoleItem.TeamRoleReadyState.Ready);
            }
            else
            {
                m_ItemUIs[i].SetReadyState(TeamReadyRoleItem.TeamRoleReadyState.NoReady);
            }
        }
        // Once the local role has confirmed, the view switches to the leader group, which hides
        // the member buttons.
        if (data.ConfirmRoles.ContainsKey(Global.Data.roleData.RoleID))
        {
            m_LeaderGo.SetActive(true);
            m_MemberGo.SetActive(false);
        }
        // Refreshes the timer at once instead of waiting for the next whole second in Update.
        UpdateOneSec();
    }

    private bool delayToCloseFlag = false;
    private float delayTimeToClose = 0f;
    private void StartDelayToClose()
    {
        delayToCloseFlag = true;
        delayTimeToClose = DELAY_TO_CLOSE_TIME;
    }

    // 关闭按钮
    private void OnCloseBtnClick(UnityEngine.GameObject go)
    {
        Close();
    }

    //队员点击确定
    private void OnYesBtnClick(UnityEngine.GameObject go)
    {
        // Team targets 4 and 5 first go through a consumption dialog. In its callback, action
        // events 1 and 3 send Yes, 2 and 4 send No, and any other value sends nothing.
        if (TeamUIManager.CurTeamTarget == 4 || 
            TeamUIManager.CurTeamTarget == 5)
        {
            ActivityTeamType type = TeamUIManager.CurTeamTarget == 4 ? ActivityTeamType.KuaFuFBEXP : ActivityTeamType.KuaFuFB;
            TeamUIManager.ShowConsumeGoodDialog(type, (ActivityAllVO activityAllVo, byte actionEvent) =>
            {
                switch (actionEvent)
                {
                    case 1:
                        TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.Yes);
                        break;
                    case 2:
                        TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.No);
                        break;
                    case 3:
                        TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.Yes);
                        break;
                    case 4:
                        TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.No);
                        break;
                }
            });
        }
        else
        {
            TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.Yes);
        }
    }

    //队员点击取消
    private void OnNoBtnClick(UnityEngine.GameObject go)
    {
        TeamUIManager.RequestConfirmEnter(TeamUIManager.NewTeamConfirmEnter.No);
    }
}
