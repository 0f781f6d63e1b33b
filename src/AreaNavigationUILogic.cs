using System.Collections.Generic;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 区域地图(小地图)
/// </summary>
public class AreaNavigationUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public AreaNavigationUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_AreaNavigation;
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
        LoadUIByPath(UIConst.UI_AREANAVIGATION_PATH);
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

    /// <summary>
    /// 当前地图上的动态怪物数量 (地图, 数量)
    /// </summary>
    public Dictionary<int, int> m_DynamicMonsterCount = new Dictionary<int, int>();

    /// <summary>
    /// 深渊争霸地图上的旗帜位置
    /// </summary>
    public KFLDQiZhiPos m_QiZhiPos;

    public void RefreshDynamicMonsterInfo(int monstersInMap, int mapCode)
    {
        m_DynamicMonsterCount[mapCode] = monstersInMap;
    }

    public void RefreshMonstersOnMapByShenYuanZhengBa(KFLDQiZhiPos data)
    {
        m_QiZhiPos = data;
    }
}
