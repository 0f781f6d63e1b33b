/*
 * Daily experience dungeon panel showing kill progress and experience earned. HandleScoreInfo
 * stores its three values, shows score over scoreLevel and passes param to RefreshExp. Loading
 * starts from all zeros. SetCopyTargetState only stores the target data and state.
 */
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 日常经验副本任务面板
/// </summary>
public class RiChangJingYanTaskLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public RiChangJingYanTaskLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JingYanTask;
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
        LoadUIByPath(UIConst.UI_RICHANGJINGYANTASK_PATH);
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
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    public long m_Exp;
    public int m_Score;
    public int m_ScoreLevel;
    public int m_ScoreParam;
    public FuBenTargetData m_TargetData;
    public int m_TargetState;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Resets the panel to 0/0 and 0 experience on each load.
        HandleScoreInfo(0, 0, 0);
    }

    /// <summary>
    /// 这次得到的经验
    /// </summary>
    public void RefreshExp(long exp)
    {
        m_Exp = exp;
        GetLabel("ExpLabel").text = exp.ToString();
    }

    /// <summary>
    /// 副本的进度: 已杀, 要杀, 得到的经验
    /// </summary>
    public void HandleScoreInfo(int score, int scoreLevel, int param)
    {
        // For example, HandleScoreInfo(12, 30, 4500) shows "12/30" in KillLabel and 4500 in
        // ExpLabel.
        m_Score = score;
        m_ScoreLevel = scoreLevel;
        m_ScoreParam = param;
        GetLabel("KillLabel").text = string.Format("{0}/{1}", score, scoreLevel);
        // param is an int widened to long, so RefreshExp keeps m_Exp in step with m_ScoreParam.
        RefreshExp(param);
    }

    public void SetCopyTargetState(FuBenTargetData data, int state)
    {
        m_TargetData = data;
        m_TargetState = state;
    }
}
