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

    public void RefreshExp(long exp)
    {
        m_Exp = exp;
    }

    public void HandleScoreInfo(int score, int scoreLevel, int param)
    {
        m_Score = score;
        m_ScoreLevel = scoreLevel;
        m_ScoreParam = param;
    }

    public void SetCopyTargetState(FuBenTargetData data, int state)
    {
        m_TargetData = data;
        m_TargetState = state;
    }
}
