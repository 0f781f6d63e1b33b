/*
 * The full-screen trial window. Open asks the server for the trial state before loading the
 * prefab, and the load ends in RefreshUI. The enter and reset buttons send their requests through
 * YongZheShiLianManager. RefreshUI only reads the manager's stored state, so it shows nothing
 * until that data exists and can be called again after a reply.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 勇者试炼
/// </summary>
public class ActivityWarriorTestUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ActivityWarriorTestUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_YongZheShiLian;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        YongZheShiLianManager.RequestServerInfo();
        LoadUIByPath(UIConst.UI_ACTIVITYWARRIORTEST_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        GetTMButton("EnterBtn").MouseLeftButtonUp = OnEnterBtnClick;
        GetTMButton("Btn_Reset").MouseLeftButtonUp = OnBtnResetClick;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshUI();
    }

    /// <summary>
    /// 进入试炼的下一关
    /// </summary>
    private void OnEnterBtnClick(GameObject go)
    {
        YongZheShiLianManager.RequestEnterFuBen();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 重置勇者试炼
    /// </summary>
    public static void OnBtnResetClick(GameObject go)
    {
        YongZheShiLianManager.RequestReset();
    }

    /// <summary>
    /// 刷新 (after the server's round data): 当前通关的关, 最高的关, 剩余的重置次数; 已败或已通关时不能进入
    /// </summary>
    public void RefreshUI()
    {
        YongZheShiLianManager inst = YongZheShiLianManager.Inst;
        // Without server data nothing is written, so the labels keep their prefab text.
        if (null == inst.Data)
        {
            return;
        }
        int totalTimes = YongZheShiLianManager.GetTotalResetTimesByVipLv(Global.Data.roleData.VIPLevel);
        GetLabel("CurLevelLb").text = inst.CurLevel.ToString();
        GetLabel("MaxLevelLb").text = inst.MaxLevel.ToString();
        // Shows the resets left over the total allowed for the VIP level. With 3 allowed and 1
        // used, it reads "2/3".
        GetLabel("ResetTimesLb").text = string.Format("{0}/{1}", totalTimes - inst.ResetTimes, totalTimes);
        // Entry is disabled once IsDead is non-zero or the trial is passed.
        GetTMButton("EnterBtn").isEnabled = inst.Data.IsDead == 0 && !inst.IsPass;
    }
}
