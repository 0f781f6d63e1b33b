/*
 * An in-dungeon panel at the MainUIClose level for the kill target. RefreshFuBenMapMonsterNum
 * stores the numbers and writes the monster's name and a killed/needed count. SetCopyTargetState
 * only stores the target data and state, without touching the UI.
 */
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
        // Plain Close, not the public-UI close used by the full-screen windows.
        Close();
    }

    /// <summary>
    /// 副本的杀怪目标: 已杀的数量, 任务, 怪物, 要杀的数量
    /// </summary>
    public int m_NowNum;
    public int m_TaskID;
    public int m_MonsterID;
    public int m_TargetNum;
    public FuBenTargetData m_TargetData;
    public int m_TargetState;

    public void RefreshFuBenMapMonsterNum(int nowNum, int taskId, int monsterID, int num)
    {
        m_NowNum = nowNum;
        m_TaskID = taskId;
        m_MonsterID = monsterID;
        m_TargetNum = num;
        MonsterVO vo = ConfigVO<MonsterVO>.Instance.GetData(monsterID);
        // An unknown monster ID leaves the name blank.
        GetLabel("MonsterName").text = null != vo ? vo.SName : string.Empty;
        // For example, 3 killed of 10 shows 3/10; both labels are assumed to be present in the
        // layout.
        GetLabel("MonsterNum").text = string.Format("{0}/{1}", nowNum, num);
    }

    public void SetCopyTargetState(FuBenTargetData data, int state)
    {
        m_TargetData = data;
        m_TargetState = state;
    }
}
