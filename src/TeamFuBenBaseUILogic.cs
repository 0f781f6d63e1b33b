/*
 * Full-screen team dungeon window: Open marks it as full screen, closes any open copy, loads its
 * layout and shows it, and its close button goes through CloseByPublicUI instead of Close.
 */
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 组队副本
/// </summary>
public class TeamFuBenBaseUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public TeamFuBenBaseUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ClimbingTowerNew;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Reopening while the window is open first closes the current instance, so each Open starts
    /// from a fresh load.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_TEAMFUBENBASE_PATH);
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
        // Unlike the team list windows, closing goes through CloseByPublicUI with null and false.
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 组队副本界面的页签 -> 该页的副本用途(FuBenVO.FuBenUse)。
    /// 这几种用途的副本由组队副本界面处理(副本列表点了不在原地展开)。
    /// 2 = 组队副本，15 = 奇遇副本。
    /// </summary>
    public static Dictionary<int, int> FUBEN_DATA_DIC = new Dictionary<int, int>()
    {
        { 0, 2 },
        { 1, 15 },
    };
}
