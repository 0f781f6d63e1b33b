/*
 * Drives a full-screen activity window that shows a boss model and health bar, a countdown and an
 * enter button. InitializeComponent binds the widgets and sends an info request. OnUILoadFinish
 * loads the boss model from config entry 1. ShowPanelInfo stores the reply in currData and starts
 * a whole-second countdown in lastTime. Update advances that countdown, picks labels and enables
 * the enter button by currData.m_Stage. It sends a new info request once the countdown reaches
 * zero.
 */
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

public class AngelPalaceUILogic : TMUIBase
{

    #region 控件名
    protected const string n_BtnEnter = "BtnEnter";
    protected const string n_Question = "Question";
    protected const string n_Time = "Time";
    protected const string n_TimeValue = "TimeValue";
    protected const string n_MonsterNameLabel = "MonsterNameLabel";
    protected const string n_MonsterLifeLabel = "MonsterLifeLabel";
    protected const string n_RoleTexture = "RoleTexture";
    protected const string n_PanelTip = "PanelTip";
    protected const string n_OutCenterRole3DModal = "OutCenterRole3DModal";
    protected const string n_RankBtnSprite = "RankBtnSprite";
    protected const string n_MonsterLifeSlider = "MonsterLifeSlider";
    protected const string n_RightAwardLabel = "RightAwardLabel";

    protected const string n_TipClose = "TipClose";
    protected const string n_TipBgBack = "TipBgBack";
    #endregion

    #region  控件
    protected TMButton m_BtnEnter;
    protected TMButton m_Question;
    protected UILabel m_Time;
    protected UILabel m_TimeValue;
    protected UILabel m_MonsterNameLabel;
    protected UILabel m_MonsterLifeLabel;
    protected UITexture m_RoleTexture;
    protected GameObject m_PanelTip;
    protected GameObject m_OutCenterRole3DModal;
    protected GameObject m_RankBtnSprite;
    protected UISlider m_MonsterLifeSlider;
    protected UILabel m_RightAwardLabel;

    protected TMButton m_TipClose;
    protected UISprite m_TipBgBack;
    #endregion

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_AngelPalaceUI;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Marks the window full-screen before opening. An already open instance is closed first, so
    /// the layout is loaded and bound afresh each time.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_AngelPalace_PATH);
        OpenForm();
    }

    #region 初始化
    /// <summary>
    /// On a failed layout load the window closes itself instead of binding widgets. The tip close
    /// button and the tip background both hide the same tip panel, which the question button shows.
    /// Until data reaches ShowPanelInfo, Update keeps the enter button disabled.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        m_BtnEnter = GetTMButton(n_BtnEnter);
        m_Question = GetTMButton(n_Question);
        m_Time = GetLabel(n_Time);
        m_TimeValue = GetLabel(n_TimeValue);
        m_MonsterNameLabel = GetLabel(n_MonsterNameLabel);
        m_MonsterLifeLabel = GetLabel(n_MonsterLifeLabel);
        m_RoleTexture = GetUITexture(n_RoleTexture);
        m_PanelTip = GetGameObject(n_PanelTip);
        m_OutCenterRole3DModal = GetGameObject(n_OutCenterRole3DModal);
        m_RankBtnSprite = GetGameObject(n_RankBtnSprite);
        m_MonsterLifeSlider = GetSlider(n_MonsterLifeSlider);

        m_TipClose = GetTMButton(n_TipClose, m_PanelTip);
        m_TipBgBack = GetSprite(n_TipBgBack, m_PanelTip);
        m_RightAwardLabel = GetLabel(n_RightAwardLabel);
        UIEventListener.Get(m_RankBtnSprite.gameObject).onClick = delegate(GameObject e)
        {
            DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_AngelPalaceRankUI, true, false, true, true, null);
        };

        m_BtnEnter.MouseLeftButtonUp = OnBtnEnterClick;
        m_Question.MouseLeftButtonUp = OnQuestionClick;
        m_TipClose.MouseLeftButtonUp = (s) =>
            {
                m_PanelTip.SetActive(false);
            };

        UIEventListener.Get(m_TipBgBack.gameObject).onClick = (s) =>
        {
            m_PanelTip.SetActive(false);
        };
        m_RightAwardLabel.text = DalbeNo.GetStringByLocalization("STR_TIANSHISHILIAN_SHUOMING");
        AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetAngelTempleInfoCmd();

    }

    /// <summary>
    /// The tip panel's background sprite is found by child name and given a fixed height of 520.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_PanelTip.transform.Find("TipBg").GetComponent<UISprite>().height = 520;
    }

    /// <summary>
    /// Only config entry 1 is read. Its BossID selects the monster whose name and model are shown,
    /// and a missing entry at either step leaves the model area empty.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        AngelTempleVO data = ConfigVO<AngelTempleVO>.Instance.GetData(1);
        if (data != null)
        {
            MonsterVO bossData = ConfigVO<MonsterVO>.Instance.GetData(data.BossID);
            if (bossData != null)
                ShowMonsterModel(bossData);
        }
    }
    #endregion

    #region 按钮事件
    /// <summary>
    /// Entry is refused when the function-forbid check reports the feature blocked, or when the
    /// last received data says the boss is dead. The map to enter comes from activity config 5001,
    /// and nothing happens if that entry is missing.
    /// </summary>
    void OnBtnEnterClick(GameObject go)
    {
        if (AldaRix.GameEngine.Logic.Global.IsForbidFun(6001, true))
        {
            return;
        }
        if (currData != null && currData.m_BossIsDead)
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YIBEIJIBAI272"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        ActivityAllVO vo = ConfigVO<ActivityAllVO>.Instance.GetData(5001);
        if (vo != null)
        {
            // OnClose and the top bar's close callback (the activity list's way back) are cleared
            // before the map switch so no close callback fires when the scene change tears this
            // window down.
            OnClose = null;
            AldaRix.GameEngine.PublicTopUILogic top = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
            if (top != null) top.OnTopCloseOver = null;
            AldaRix.GameEngine.Network.GameInstance.Game.SpriteEnterFuBen(vo.HuoDongMap, true);
        }
    }

    void OnQuestionClick(GameObject go)
    {
        m_PanelTip.SetActive(true);
    }

    #endregion
    /// <summary>
    /// A null reply is ignored. The reply's millisecond time becomes whole seconds by truncation,
    /// so 90500 ms gives 90.5, stored as 90. Health is shown as a fraction: a boss at 250 of 1000
    /// HP puts the slider at 0.25 and the label at "25%".
    /// </summary>
    public void ShowPanelInfo(Server.Data.AngelTempleInfoData data)
    {
        if (data == null) return;
        // Re-arms the single follow-up request that Update sends when this countdown runs out.
        canSendMsg = true;
        currData = data;
        lastTime = (long)(data.m_MillSecTime / 1000.0f);
        if (data.m_BossIsDead)
        {
            m_MonsterLifeLabel.text = TMLocalization.Get("STR_YIZHENWANG4988");
            m_MonsterLifeSlider.value = 0;
        }
        else
        {
            m_MonsterLifeSlider.value = data.m_CurBossHp / (data.m_BossHp * 1.0f);
            m_MonsterLifeLabel.text = ((data.m_CurBossHp / (data.m_BossHp * 1.0f)) * 100.0f).ToString() + "%";
        }
    }




    /// <summary>
    /// The name label is set at once, while the model loads asynchronously and is attached in
    /// OnMonsterLoadCompleted.
    /// </summary>
    public void ShowMonsterModel(MonsterVO boss)
    {
        if (boss != null)
        {
            m_MonsterNameLabel.text = boss.SName;
            UIHelper.LoadMonsterRes(m_OutCenterRole3DModal.GetComponent<Modal3DShow>(), boss.ID, 52, OnMonsterLoadCompleted);

        }
    }
    /// <summary>
    /// The loaded object is renamed to its type ID and parented under the model container. Its
    /// animator, if it has one, is put in the standing state.
    /// </summary>
    void OnMonsterLoadCompleted(MonsterNPCLoaderData data, GameObject go)
    {
        go.name = data.typeID.ToString();
        go.transform.parent = m_OutCenterRole3DModal.transform;
        Animator anchor = go.GetComponent<Animator>();
        if (null != anchor)
        {
            anchor.SetBool("Stand", true);
        }
    }


    /// <summary>
    /// Seconds left in the current stage, decremented once per accumulated second by Update.
    /// </summary>
    long lastTime = -1L;
    private string _TimeValue
    {
        set { m_TimeValue.text = value; }
    }
    /// <summary>
    /// Writes to the label on the time value's parent object, the caption shown beside the
    /// countdown.
    /// </summary>
    private string _TimeOutValue
    {
        set { m_TimeValue.transform.parent.GetComponent<UILabel>().text = value; }
    }

    /// <summary>
    /// Collects frame time until a full second has passed.
    /// </summary>
    float tmpTime = 0.0f;
    Server.Data.AngelTempleInfoData currData;
    /// <summary>
    /// Ensures at most one info request per received reply.
    /// </summary>
    bool canSendMsg = false;
    /// <summary>
    /// With no data yet, the button stays disabled and the configured activity time text is shown.
    /// When the countdown is at or below zero, it does not tick down. Instead, stages 1 to 3 resend
    /// the info request once. Only stage 2 enables the enter button.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (currData == null)
        {
            m_BtnEnter.isEnabled = false;
            ActivityAllVO vo1 = ConfigVO<ActivityAllVO>.Instance.GetData(5001);
            if (vo1 != null)
            {
                _TimeValue = vo1.HuoDongTime;
            }
            return;
        }

        tmpTime += deltaTime;
        if (tmpTime >= 1.0f)
        {
            // The accumulated time is not reduced on this path. Each later frame therefore
            // re-enters this check until a new reply resets lastTime.
            if (this.lastTime <= 0 && canSendMsg)
            {
                if (currData.m_Stage == 1 || currData.m_Stage == 2 || currData.m_Stage == 3)
                {
                    AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetAngelTempleInfoCmd();
                    canSendMsg = false;
                }
            }
            else
            {
                this.lastTime--;
                tmpTime -= 1.0f;
            }
        }
        if (this.lastTime > 0)
        {
            if (currData.m_Stage == 3)
            {
                _TimeOutValue = TMLocalization.Get("STR_JULIHUODONGJIESHU4989");
                _TimeValue = UIHelper.FormatSecs1(this.lastTime, "-");
                m_BtnEnter.isEnabled = false;
            }
            else if (currData.m_Stage == 1)
            {
                _TimeOutValue = TMLocalization.Get("STR_JULIHUODONGKAISHI4990");
                _TimeValue = UIHelper.FormatSecs1(this.lastTime, "-");
                m_BtnEnter.isEnabled = false;
            }
            else if (currData.m_Stage == 2)
            {
                _TimeOutValue = TMLocalization.Get("STR_HUODONGRUCHANGSHIJIAN4991");
                _TimeValue = UIHelper.FormatSecs1(this.lastTime, "-");
                m_BtnEnter.isEnabled = true;
            }
            else if (currData.m_Stage == 0)
            {
                ActivityAllVO vo1 = ConfigVO<ActivityAllVO>.Instance.GetData(5001);
                if (vo1 != null)
                {
                    _TimeValue = vo1.HuoDongTime;
                }
            }
        }
        else
        {
            // An expired countdown in stage 0 disables entry and falls back to the configured time
            // text. Other stages keep their last labels until new data arrives.
            if (currData.m_Stage == 0)
            {
                m_BtnEnter.isEnabled = false;
                ActivityAllVO vo1 = ConfigVO<ActivityAllVO>.Instance.GetData(5001);
                if (vo1 != null)
                {
                    _TimeValue = vo1.HuoDongTime;
                }
            }
        }

    }

}
