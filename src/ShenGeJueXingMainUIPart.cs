/*
 * Drives one button widget under a parent GameObject through several displayed states: locked,
 * ready, an active countdown, a KeepActive state whose ring follows ShenGeJueXingManager.LingLi,
 * and a cooldown overlay. Init finds the child widgets by name and gives both buttons one click
 * handler. That handler checks the level, the IsJueXing flag and the current stage, then sends a
 * start, cancel or cooldown-reset request through ShenGeJueXingManager.
 * RefreshShenGeJueXingBtnState clears everything through InitUIState and then rebuilds the display
 * from the manager's state, setting the countdown flags that Update reads. Update must be called
 * each frame with the elapsed time; it lowers the local timers every frame and redraws only after
 * the manager's check intervals.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ShenGeJueXingMainUIPart
{
    private TMButton m_shenGeJueXingBtn;                // 神格觉醒按钮。
    private string n_shenGeJueXingBtn = "shenGeJueXingBtn";

    private TMButton m_shenGeJueXingLockBtn;            // 神格觉醒按钮(未觉醒状态)。
    private string n_shenGeJueXingLockBtn = "shenGeJueXingLockBtn";

    private UILabel m_daoJiShiLabel;                    // 神格觉醒按钮倒计时名字面板。
    private string n_daoJiShiLabel = "daoJiShiLabel";

    private UILabel m_ShenGeJueXingBtnAutoStopLabel;    // 神格觉醒按钮自动结束剩余时间名字面板。
    private string n_ShenGeJueXingBtnAutoStopLabel = "ShenGeJueXingBtnAutoStopLabel";

    private string n_jueXingEffectStateParent = "jueXingEffectStateParent";      // 觉醒状态特效。
    private GameObject m_jueXingEffectStateParent;      // 觉醒状态特效节点。
    private string n_canJueXingEffectStateParent = "canJueXingEffectStateParent";  // 可觉醒后的未觉醒状态特效。
    private GameObject m_canJueXingEffectStateParent;   // 可觉醒后的未觉醒状态特效节点。
    private string n_xiaoHaoLingLiJueXingEffectStateParent = "xiaoHaoLingLiJueXingEffectStateParent";  // 消耗灵力的觉醒状态特效。
    private GameObject m_xiaoHaoLingLiJueXingEffectStateParent; // 消耗灵力的觉醒状态特效节点。
    private string n_openJueXingEffectParent = "openJueXingEffectParent";   // 开启觉醒状态时的特效。
    private GameObject m_openJueXingEffectParent;       // 开启觉醒状态时的特效节点。

    private string n_iconSprite = "iconSprite";         // 切换觉醒icon。
    private UISprite m_iconSprite;
    private string n_yuanQuanSprite = "yuanQuanSprite"; // 剩余时间环。
    private UISprite m_yuanQuanSprite;
    private string n_maskImage = "maskImage";           // CD遮罩层。
    private UISprite m_maskImage;
    private string n_background = "background";         // 切换灰度。
    private UISprite m_background;

    /// <summary>
    /// Divisor for the LingLi ring. Zero means it has not been read yet, so the first display call
    /// loads JueXingLingLiNum and keeps it while it is positive.
    /// </summary>
    private float MaxLingLi = 0;

    private GameObject gameObjParent;

    /// <summary>
    /// Adds up elapsed seconds between CD redraws and goes back to zero each time it reaches
    /// ShenGeJueXingManager.JueXingCDStateCheckTime.
    /// </summary>
    private float m_shenGeJueXingCDStateTime = 0f;      // 神格觉醒CD状态下遮罩特效播放检查时间。

    private float m_normalJueXingStateTime = 0f;        // 正常觉醒状态的时间。

    private float m_playJueXingEffectTime = 0f;         // 开启神格觉醒时播放特效的时间。
    /// <summary>
    /// Seconds after PlayShenGeJueXingEffect before Update hides m_openJueXingEffectParent again.
    /// </summary>
    private readonly float PLAYJUEXINGEFFECT_ALLTIME = 3.0f;  // 开启神格觉醒时播放特效的时间。

    private bool m_isPlayJueXingEffect = false;         // 是否正在播放神格觉醒的爆发特效。

    private bool m_isNormalJueXingState = false;        // 是否为觉醒状态。
    /// <summary>
    /// Lowered by deltaTime every frame in Update and divided by m_normalJueXingStateEndTime to
    /// give the ring fill.
    /// </summary>
    private float m_normalJueXingStateStartTime = 0f;   // 开始觉醒时的持续剩余时间。
    private int m_normalJueXingStateEndTime = 0;        // 觉醒状态的总持续时间。

    private bool m_isCDState = false;                   // 是否为神格觉醒的CD状态。
    private int m_jueXingCDEndTime = 0;                 // CD状态的总持续时间。
    /// <summary>
    /// Starts from GetCDRemainTime and is counted down in Update. Once it rounds to zero or below,
    /// the CD display ends.
    /// </summary>
    private float m_jueXingCDStartTime = 0f;            // 开始CD状态时的持续剩余时间。

    // 构造方法
    public ShenGeJueXingMainUIPart() 
    {
    }

    // 初始化方法
    public void Init(GameObject gameObjParent)
    {
        // Each lookup below finds a child by its name string. The handlers and
        // RefreshShenGeJueXingBtnState that follow use these references, so they must be found
        // first.
        this.gameObjParent = gameObjParent;
        m_shenGeJueXingBtn = Global.GetTMButton(this.gameObjParent, n_shenGeJueXingBtn);
        m_shenGeJueXingLockBtn = Global.GetTMButton(this.gameObjParent, n_shenGeJueXingLockBtn);
        m_daoJiShiLabel = Global.GetLabel(this.gameObjParent, n_daoJiShiLabel);
        m_ShenGeJueXingBtnAutoStopLabel = Global.GetLabel(this.gameObjParent, n_ShenGeJueXingBtnAutoStopLabel);
        // Sprite与GameObject
        m_jueXingEffectStateParent = Global.GetGameObject(this.gameObjParent, n_jueXingEffectStateParent);
        m_canJueXingEffectStateParent = Global.GetGameObject(this.gameObjParent, n_canJueXingEffectStateParent);
        m_xiaoHaoLingLiJueXingEffectStateParent = Global.GetGameObject(this.gameObjParent, n_xiaoHaoLingLiJueXingEffectStateParent);
        m_openJueXingEffectParent = Global.GetGameObject(this.gameObjParent, n_openJueXingEffectParent);
        // Sprite与GameObject
        m_maskImage = Global.GetSprite(this.gameObjParent, n_maskImage);
        m_iconSprite = Global.GetSprite(this.gameObjParent, n_iconSprite);
        m_yuanQuanSprite = Global.GetSprite(this.gameObjParent, n_yuanQuanSprite);
        m_background = Global.GetSprite(this.gameObjParent, n_background);

        // The normal and locked buttons share one handler, which decides by state. A click on the
        // locked button therefore still reaches the level and IsJueXing hints.
        m_shenGeJueXingBtn.MouseLeftButtonUp = new ButtonUpEventHandler(OnShenGeJueXingBtnClick);
        m_shenGeJueXingLockBtn.MouseLeftButtonUp = new ButtonUpEventHandler(OnShenGeJueXingBtnClick);
        // Builds the first display from the manager state before the two manager calls below run.
        RefreshShenGeJueXingBtnState();

        ShenGeJueXingManager.CheckIsUseLingLi();
        // 先隐藏播放特效的节点
        NGUITools.SetActive(m_openJueXingEffectParent, false);
        ShenGeJueXingManager.CheckIsResetUseNum(true);
    }

    // 神格觉醒按钮点击事件
    private void OnShenGeJueXingBtnClick(GameObject go)
    {
        // Checks run in a fixed order and each failure returns: level gate, then IsJueXing, then
        // stage, then CD. Example: with JueXingOpen at 5 and GodHeadLevel 3, only the level hint
        // is shown.
        int openBtnLevel = ConfigSystemParam.GetSystemParamIntNumByName("JueXingOpen");
        if (Global.Data.roleData.GodHeadLevel < openBtnLevel)
        {
            Super.HintMainText(string.Format(TMLocalization.Get("STR_ShenGeJueXing_JueXingNoOpenTip"), openBtnLevel));
            return;
        }

        if (!ShenGeJueXingManager.IsJueXing)
        {
            Super.HintMainText(TMLocalization.Get("STR_ShenGeJueXing_NoJiHuoTip"));
            return;
        }

        // 触发后，处于灵力不足结束状态下才可以点击
        if (ShenGeJueXingManager.IsJueXingState(GHAStageType.Active))
        {
            // In the Active stage clicks are ignored; SetJueXingEffectState also disables the
            // button in that stage.
            return;
        }
        else if (ShenGeJueXingManager.IsJueXingState(GHAStageType.KeepActive))
        {
            // In the KeepActive stage a click sends a cancel request instead of a start.
            ShenGeJueXingManager.CMD_SPR_GOD_HOOD_WAKEUP_SendMsg(ShenGeJueXingState.Cancel_JueXing);
            return;
        }

        if (ShenGeJueXingManager.IsJueXingCD)          // CD状态。
        {
            // JueXingChongZhiCost is read as groups split by '|', each in the form
            // 'goodsId,count', and only the first group is used. Example: '1001,2|...' needs two
            // of goods 1001. int.Parse throws if either field is not an integer.
            string strNeedCost = ConfigSystemParam.GetSystemParamByName("JueXingChongZhiCost", true);
            string[] cost = strNeedCost.Split(new char[] { '|' });
            cost = cost[0].Split(new char[] { ',' });
            int needGoodsId = int.Parse(cost[0]);
            int needGoodsNum = int.Parse(cost[1]);
            int curGoodsNum = GoodsManager.GetTotalGoodsCountByID(needGoodsId);

            // If there are too few goods, a message box opens. Its OK handler, MsgOkCallBack,
            // checks UserMoney against the cost and can send the reset request.
            if (curGoodsNum < needGoodsNum)
            {
                UIEventListener.VoidDelegate okEH = new UIEventListener.VoidDelegate(MsgOkCallBack);
                MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
                style.IsShowCloseBtn = true;
                style.BtnType = MsgBoxUILogic.MsgBoxBtnType.All;
                style.param = true;
                DalbeNo.MessageBox(string.Empty, okEH, null, style);
                return;
            }

            // 重置CD次数限制。
            ShenGeJueXingManager.CheckIsResetUseNum(false);
            // The counter is read right after CheckIsResetUseNum(false). A value of zero or below
            // stops here with a hint, and no request is sent.
            int leftResetNum = Global.Data.roleData.RoleCommonUseIntPamams[59];
            if (leftResetNum <= 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_ShenGeJueXing_JinRiChongZhiNumOver"));
                return;
            }

            ShenGeJueXingManager.CMD_SPR_GOD_HOOD_RESET_CD_SendMsg();
        }
        else                                            // 非CD状态。
        {
            // Outside CD, and in any stage other than Active or KeepActive, a click requests the
            // start.
            ShenGeJueXingManager.CMD_SPR_GOD_HOOD_WAKEUP_SendMsg(ShenGeJueXingState.Start_JueXing);
        }
    }

    /// <summary>
    /// Runs when the message box from the click handler is confirmed. It returns with a hint if the
    /// reset counter is used up or the remaining CD is already zero. It then compares UserMoney
    /// with the second '|'-separated field of JueXingChongZhiCost before sending the reset request.
    /// </summary>
    private void MsgOkCallBack(GameObject go)
    {
        // 判断是否次数到达上限并且剩余CD为0。
        string strNeedCost = ConfigSystemParam.GetSystemParamByName("JueXingChongZhiCost", true);
        string[] cost = strNeedCost.Split(new char[] { '|' });

        int UserMoneyNumber = Global.Data.roleData.UserMoney;

        int leftResetNum = Global.Data.roleData.RoleCommonUseIntPamams[59];
        if (leftResetNum <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_ShenGeJueXing_JinRiChongZhiNumOver"));
            return;
        }
        if (ShenGeJueXingManager.JueXingCDTime <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_ShenGeJueXing_JueXingCDOverWUXuChongZhi"));
            return;
        }

        // 如果钱不够弹提示
        if (UserMoneyNumber < int.Parse(cost[1]))
        {
            // If UserMoney is too low, the NeedYuanBao guide window opens and no request is sent.
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            return;
        }
        ShenGeJueXingManager.CMD_SPR_GOD_HOOD_RESET_CD_SendMsg();
    }

    // 初始化UI状态数据。
    private void InitUIState()
    {
        // Clears every countdown flag and timer so a refresh never keeps counting from an earlier
        // state. RefreshShenGeJueXingBtnState calls this before setting up whichever state
        // applies.
        m_isCDState = false;
        m_isPlayJueXingEffect = false;
        m_isNormalJueXingState = false;

        m_jueXingCDStartTime = 0f;
        m_normalJueXingStateTime = 0f;
        m_shenGeJueXingCDStateTime = 0f;

        m_background.GrayScale = false;

        // Shows the parent but hides both buttons and all state effects; the caller then turns on
        // only the ones for the current state.
        NGUITools.SetActive(gameObjParent, true);
        m_shenGeJueXingBtn.isEnabled = true;
        // A full mask (1) covers the icon while IsJueXing is false; 0 leaves it uncovered.
        if (ShenGeJueXingManager.IsJueXing)
        {
            m_maskImage.fillAmount = 0f;            // 遮罩初始态大小。
        }
        else
        {
            m_maskImage.fillAmount = 1f;
        }
        m_yuanQuanSprite.fillAmount = 0f;
        m_yuanQuanSprite.spriteName = "ShenGeJueXing_JinDu";
        m_daoJiShiLabel.text = string.Empty;
        m_iconSprite.spriteName = "ShenGeJueXing_Icon1";

        NGUITools.SetActive(m_jueXingEffectStateParent, false);
        NGUITools.SetActive(m_canJueXingEffectStateParent, false);
        NGUITools.SetActive(m_xiaoHaoLingLiJueXingEffectStateParent, false);
        NGUITools.SetActive(m_ShenGeJueXingBtnAutoStopLabel.gameObject, false);
        m_shenGeJueXingBtn.gameObject.SetActive(false);
        NGUITools.SetActive(m_shenGeJueXingLockBtn.gameObject, false);
    }

    // 刷新神格觉醒状态显示。
    public void RefreshShenGeJueXingBtnState()
    {
        // Hides the whole part and returns early when IsOpenShenGe is false.
        if (!ShenGeJueXingManager.IsOpenShenGe)
        {
            NGUITools.SetActive(gameObjParent, false);
            return;
        }

        InitUIState();

        // Without IsJueXing only the lock button is shown, under the full mask that InitUIState
        // set.
        if (!ShenGeJueXingManager.IsJueXing)
        {
            NGUITools.SetActive(m_shenGeJueXingLockBtn.gameObject, true);
            return;
        }

        m_shenGeJueXingBtn.gameObject.SetActive(true);
        // Each stage case turns on one effect parent and picks the icon; the None case splits
        // further on IsCDState.
        GHAStageType curState = ShenGeJueXingManager.JueXingState;
        switch (curState)
        {
            case GHAStageType.None:
                {
                    if (!ShenGeJueXingManager.IsCDState())
                    {
                        SetCanJueXingEffectState();

                        if (m_iconSprite != null)
                        {
                            // 未激活特效底层图片
                            m_iconSprite.spriteName = "ShenGeJueXing_Icon2";
                        }
                    }
                    else
                    {
                        // Starts the CD countdown, taking the total from JueXingCD and the
                        // remaining time from the manager. Update counts it down, and
                        // UpdateShenGeJueXingCDTime redraws the mask and label.
                        m_jueXingCDEndTime = ConfigSystemParam.GetSystemParamIntNumByName("JueXingCD");
                        m_jueXingCDStartTime = ShenGeJueXingManager.GetCDRemainTime();
                        m_isCDState = true;

                        if (m_iconSprite != null)
                        {
                            m_iconSprite.spriteName = "ShenGeJueXing_Icon1";
                        }
                    }
                    break;
                }
            case GHAStageType.Active:           // 处于觉醒状态时，神格觉醒按钮倒计时、按钮被屏蔽。
                {
                    // Starts the active countdown and disables the button for this stage.
                    SetJueXingEffectState();

                    if (m_iconSprite != null)
                    {
                        m_iconSprite.spriteName = "ShenGeJueXing_Icon1";
                    }
                    break;
                }
            case GHAStageType.KeepActive:       // UI表现：灵力不足后、等待结束按钮状态。
                {
                    SetJueXingLingLiEffectState();
                    // Draws the ring from the current LingLi at once, rather than leaving it empty
                    // until the next display call.
                    UpdateShenGeJueXingLingLiCostDisplay();
                    NGUITools.SetActive(m_ShenGeJueXingBtnAutoStopLabel.gameObject, true);

                    if (m_iconSprite != null)
                    {
                        // 激活特效底层图片
                        m_iconSprite.spriteName = "ShenGeJueXing_Icon2";
                    }
                    break;
                }
            // Any other stage keeps the cleared display, with only the normal button shown.
            default:
                {
                    break;
                }
        }
    }

    // 更新灵力状态显示。
    public void UpdateShenGeJueXingLingLiCostDisplay()
    {
        // Ring fill is LingLi divided by JueXingLingLiNum, capped at 1. Example: LingLi 40 with a
        // maximum of 100 gives 0.4, and 150 gives 1. The int is divided by a float, so the result
        // is not truncated.
        int leftLingLi = ShenGeJueXingManager.LingLi;

        if (MaxLingLi <= 0)
        {
            MaxLingLi = ConfigSystemParam.GetSystemParamIntNumByName("JueXingLingLiNum");
        }

        if (leftLingLi < MaxLingLi)
        {
            m_yuanQuanSprite.fillAmount = leftLingLi / MaxLingLi;
        }
        else
        {
            m_yuanQuanSprite.fillAmount = 1f;
        }

    }

    // 更新神格觉醒CD时间显示。
    private void UpdateShenGeJueXingCDTime()
    {
        // The mask shrinks as the remaining CD falls: 30 s left of 60 gives a fill of 0.5.
        m_maskImage.fillAmount = m_jueXingCDStartTime / m_jueXingCDEndTime;
        int leftTimeSecond = Mathf.RoundToInt(m_jueXingCDStartTime);
        if (leftTimeSecond > 0)
        {
            // Minutes come from the remainder within the current hour. Example: 150 s gives min 2
            // and the label '2m'; 45 s gives min 0 and the label '45'.
            int hourTemp = (leftTimeSecond % 86400);
            int min = (hourTemp % 3600) / 60;
            // 小于1分钟直接显示秒即可。
            if (min >= 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(min);
                sb.Append("m");
                m_daoJiShiLabel.text = sb.ToString();
                sb.Remove(0, sb.Length);
            }
            else
            {
                m_daoJiShiLabel.text = leftTimeSecond.ToString();
            }
        }
        else
        {
            // When the rounded remaining time reaches zero, the countdown stops and the display is
            // rebuilt from the manager's current state.
            m_isCDState = false;
            RefreshShenGeJueXingBtnState();
        }
    }

    // 播放特效。
    public void PlayShenGeJueXingEffect()
    {
        // Restarts the timer that Update uses to hide the effect. Calling this while an effect is
        // running starts it over.
        m_isPlayJueXingEffect = true;
        m_playJueXingEffectTime = 0f;

        // Turning the parent off and then on again re-enables its children, so the effect restarts
        // on each call.
        NGUITools.SetActive(m_openJueXingEffectParent, false);
        NGUITools.SetActive(m_openJueXingEffectParent, true);
        // The prefab is created only once. NGUITools.AddChild instantiates it, so the copy carries
        // Unity's '(Clone)' suffix that the Find calls look for. The first call passes true to
        // SetMeshTextureInChildren, and later calls pass false.
        if (m_openJueXingEffectParent.transform.childCount <= 0)
        {
            GameObject loadedObj = Resources.Load("UITeXiao/Prefabs_new/ShenGeJueXing/ShenGeJueXing_BS_Effect") as GameObject;
            GameObject go = NGUITools.AddChild(m_openJueXingEffectParent, loadedObj);
            NetAtlasManagerEx.SetMeshTextureInChildren(m_openJueXingEffectParent.transform.Find("ShenGeJueXing_BS_Effect(Clone)").gameObject, "L_text", "_MainTex", true);
            Global.AddTMUIRenderWidgets(go, TMUIRendererQueue.Overlay);
        }
        else
        {
            NetAtlasManagerEx.SetMeshTextureInChildren(m_openJueXingEffectParent.transform.Find("ShenGeJueXing_BS_Effect(Clone)").gameObject, "L_text", "_MainTex", false);
        }
    }

    // 设置可以进行神格觉醒的特效。
    private void SetCanJueXingEffectState()
    {
        // Shows the ready effect with a full ring. Its prefab is created only when the parent has
        // no children, so repeated refreshes reuse it.
        NGUITools.SetActive(m_canJueXingEffectStateParent, true);
        m_yuanQuanSprite.spriteName = "ShenGeJueXing_JinDu";
        m_yuanQuanSprite.fillAmount = 1;

        if (m_canJueXingEffectStateParent.transform.childCount <= 0)
        {
            GameObject loadedObj = Resources.Load("UITeXiao/Prefabs_new/ShenGeJueXing/ShenGeJueXing_ico_yellow_small_Effect") as GameObject;
            NGUITools.AddChild(m_canJueXingEffectStateParent, loadedObj);
        }
    }
    // 设置觉醒状态的特效。
    private void SetJueXingEffectState()
    {
        // Sets up the active countdown, taking the remaining seconds from the manager and the
        // total from JueXingTime; UpdateNormalJueXingPercentDisplay draws their ratio on the ring.
        m_normalJueXingStateStartTime = ShenGeJueXingManager.GetJueXingRemainTime();
        m_normalJueXingStateEndTime = ConfigSystemParam.GetSystemParamIntNumByName("JueXingTime");
        m_isNormalJueXingState = true;

        m_background.GrayScale = true;
        m_shenGeJueXingBtn.isEnabled = false;

        m_yuanQuanSprite.spriteName = "ShenGeJueXing_JinDu";
        NGUITools.SetActive(m_jueXingEffectStateParent, true);
        // Loaded only once. A null load leaves the parent empty, so the next refresh tries again.
        if (m_jueXingEffectStateParent.transform.childCount <= 0)
        {
            GameObject loadedObj = Resources.Load("UITeXiao/Prefabs_new/ShenGeJueXing/ShenGeJueXing_ico_yellow_Effect") as GameObject;
            if (loadedObj != null)
            {
                NGUITools.AddChild(m_jueXingEffectStateParent, loadedObj);
            }
        }
    }
    // 设置灵力不足的觉醒状态的特效。
    private void SetJueXingLingLiEffectState()
    {
        m_yuanQuanSprite.spriteName = "ShenGeJueXing_JinDu2";             // 切换环资源到灰度。
        NGUITools.SetActive(m_xiaoHaoLingLiJueXingEffectStateParent, true);
        // As in the other effect setters, the prefab is added only when the parent is empty.
        if (m_xiaoHaoLingLiJueXingEffectStateParent.transform.childCount <= 0)
        {
            GameObject loadedObj = Resources.Load("UITeXiao/Prefabs_new/ShenGeJueXing/ShenGeJueXing_ico_blue_Effect") as GameObject;
            NGUITools.AddChild(m_xiaoHaoLingLiJueXingEffectStateParent, loadedObj);
        }
    }

    // 更新
    public void Update(float deltaTime)
    {
        // Skips all timers, the effect timer included, until role data exists.
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return;
        }

        // 神格觉醒CD倒数。
        if (m_isCDState)
        {
            // The remaining time falls every frame, but the redraw happens only when the summed
            // time reaches JueXingCDStateCheckTime. With a check time of 1 at 60 fps, the label
            // updates about once a second.
            m_jueXingCDStartTime -= deltaTime;
            m_shenGeJueXingCDStateTime += deltaTime;

            if (m_shenGeJueXingCDStateTime >= ShenGeJueXingManager.JueXingCDStateCheckTime)
            {
                // 重置计时
                m_shenGeJueXingCDStateTime = 0f;
                UpdateShenGeJueXingCDTime();
            }
        }

        // 正常觉醒状态倒数。
        if (m_isNormalJueXingState)
        {
            // Same pattern for the active stage. Nothing here ends the active state; only the next
            // RefreshShenGeJueXingBtnState call clears it.
            m_normalJueXingStateTime += deltaTime;
            m_normalJueXingStateStartTime -= deltaTime;
            // 检查觉醒状态的循环时间
            if (m_normalJueXingStateTime >= ShenGeJueXingManager.JueXingStateCheckTime)
            {
                // 重置计时
                m_normalJueXingStateTime = 0f;
                UpdateNormalJueXingPercentDisplay();
            }
        }

        // 播放神格觉醒觉醒特效。
        if (m_isPlayJueXingEffect)
        {
            // Hides the burst effect once PLAYJUEXINGEFFECT_ALLTIME seconds have passed since
            // PlayShenGeJueXingEffect.
            m_playJueXingEffectTime += deltaTime;
            if (m_playJueXingEffectTime >= PLAYJUEXINGEFFECT_ALLTIME)
            {
                m_isPlayJueXingEffect = false;
                NGUITools.SetActive(m_openJueXingEffectParent, false);
            }
        }
    }
    // 更新正常觉醒状态进度。
    public void UpdateNormalJueXingPercentDisplay()
    {
        // Ring fill is the remaining active time divided by the configured total: 20 s left of 40
        // gives 0.5. The int total is converted to float, so the ratio keeps its fraction.
        float perc = (m_normalJueXingStateStartTime / m_normalJueXingStateEndTime);
        m_yuanQuanSprite.fillAmount = perc;
    }
}
