using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 精英Boss
/// </summary>
public class JingYingBossUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static JingYingBossUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public JingYingBossUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JingYingBoss;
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
        Instance = this;
        LoadUIByPath(UIConst.UI_JINGYINGBOSS_PATH);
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
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 精英首领 (首领ID, 数据)
    /// </summary>
    public Dictionary<int, BossData> m_BossDict = new Dictionary<int, BossData>();

    public void NotifyResult(Dictionary<int, BossData> bossDict, bool isWorldBoss)
    {
        m_BossDict = bossDict ?? new Dictionary<int, BossData>();
    }
}
