using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// VIP副本任务面板
/// </summary>
public class VIPFuBenTaskLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public VIPFuBenTaskLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_VIPFuBenTaskLogic;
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
        LoadUIByPath(UIConst.UI_VIPFUBENTASK_PATH);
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

    public int m_MonsterNum;
    public int m_EliteNum;
    public int m_BossNum;
    public int m_TotalNum;
    public FuBenTargetData m_TargetData;
    public int m_TargetState;

    public void RefreshFuBenMapMonsterNum(int monsterNum, int eliteNum, int bossNum, int totalNum)
    {
        m_MonsterNum = monsterNum;
        m_EliteNum = eliteNum;
        m_BossNum = bossNum;
        m_TotalNum = totalNum;
    }

    public void SetCopyTargetState(FuBenTargetData data, int state)
    {
        m_TargetData = data;
        m_TargetState = state;
    }
}
