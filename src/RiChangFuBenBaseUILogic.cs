/*
 * Daily dungeon hub with three tabs. Each tab calls JumpTo, which records the page, makes the
 * DalbeNo.UI call for the daily dungeon list window with a flag set only for page 2, and asks
 * PlayZone to show that page. SetIndex jumps at once if the hub is open; otherwise it leaves the
 * page in s_PendingIndex for OnUILoadFinish.
 */
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 日常副本: 页签 Tab0 铜币副本, Tab1 经验副本, Tab2 活动; 选中的页由 PlayZone.ShowFubenWindow 打开
/// </summary>
public class RiChangFuBenBaseUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Tab = "Tab";
    private const int TabCount = 3;

    private TMButton m_CloseBtn;

    public RiChangFuBenBaseUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_RiChangFuBenUI;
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
        LoadUIByPath(UIConst.UI_RICHANGFUBENBASE_PATH);
        OpenForm();
    }

    /// <summary>
    /// Each tab handler captures its own copy of i, and missing tab buttons are skipped.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        for (int i = 0; i < TabCount; i++)
        {
            int index = i;
            TMButton tab = GetTMButton(n_Tab + i);
            if (tab != null)
            {
                tab.MouseLeftButtonUp = (GameObject go) => JumpTo(index);
            }
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 选中的副本页
    /// </summary>
    public int m_Index;

    /// <summary>
    /// 跳到第 index 页
    /// </summary>
    public void JumpTo(int index)
    {
        m_Index = index;
        // 活动页(2)是日常副本的列表, 其他页打开各自的副本界面
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RiChangFuBenUIlogic, index == 2, false, true, true, null);
        PlayZone.GetInstance().ShowFubenWindow(0, index);
    }

    /// <summary>
    /// 界面还没打开时要跳到的页，打开后用掉
    /// </summary>
    public static int s_PendingIndex = -1;

    /// <summary>
    /// 界面打开后跳到第 index 页
    /// </summary>
    public static void SetIndex(int index)
    {
        s_PendingIndex = index;
        RiChangFuBenBaseUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RiChangFuBenUI) as RiChangFuBenBaseUILogic;
        // When the hub is closed, the pending index stays set. For example, calling SetIndex(1)
        // before opening makes the next load jump to page 1.
        if (ui != null && ui.isOpen())
        {
            ui.JumpTo(index);
            s_PendingIndex = -1;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // With no pending page, the last used m_Index is reused, which is 0 on first open.
        // Clearing the pending index afterwards stops a later load from reusing a stale request.
        JumpTo(s_PendingIndex >= 0 ? s_PendingIndex : m_Index);
        s_PendingIndex = -1;
    }
}
