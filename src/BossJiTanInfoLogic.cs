/*
 * Small, non-fullscreen window that lists bosses with their next refresh times and can hide its
 * info panel. Its close button closes the window directly. ShowMiWangBossInfo rebuilds the list
 * from the given dictionary on each call, cloning the hidden BossItem template into BossGrid.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// Boss祭坛信息
/// </summary>
public class BossJiTanInfoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BossJiTanInfoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BossJiTanInfo;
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
        LoadUIByPath(UIConst.UI_BOSSJITANINFO_PATH);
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

    private const string n_InfoPanel = "InfoPanel";
    private const string n_BossGrid = "BossGrid";
    private const string n_BossItem = "BossItem";

    /// <summary>
    /// 信息面板显示/隐藏 (the task panel takes its place)
    /// </summary>
    public void SetInfoPanelVisible(bool visible)
    {
        GameObject panel = GetGameObject(n_InfoPanel);
        if (panel != null)
        {
            panel.SetActive(visible);
        }
    }

    /// <summary>
    /// 迷网Boss信息: one row per boss with its next refresh time.
    /// </summary>
    public void ShowMiWangBossInfo(Dictionary<int, BossData> bossDict)
    {
        UIGrid grid = GetGrid(n_BossGrid);
        GameObject item = GetGameObject(n_BossItem);
        // If the grid, template or dictionary is missing, the method returns before touching the
        // grid, so earlier rows remain.
        if (grid == null || item == null || bossDict == null)
        {
            return;
        }
        // The template is hidden on each call; each clone is switched on by itself.
        item.SetActive(false);
        NGUITools.DestroyGridChild(grid);
        foreach (KeyValuePair<int, BossData> kv in bossDict)
        {
            // Null entries are skipped and leave no row.
            if (kv.Value == null)
            {
                continue;
            }
            GameObject row = NGUITools.AddChild(grid.gameObject, item);
            row.SetActive(true);
            // A row missing a label keeps going; only the labels found get text.
            UILabel name = GetLabel("NameLabel", row);
            if (name != null)
            {
                name.text = kv.Value.KillMonsterName;
            }
            UILabel time = GetLabel("TimeLabel", row);
            if (time != null)
            {
                time.text = kv.Value.NextTime;
            }
        }
        // The grid is laid out once, after every row exists.
        grid.Reposition();
    }
}
