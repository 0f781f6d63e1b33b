using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 世界地图
/// </summary>
public class WorldNavigationUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public WorldNavigationUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MAP;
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
        LoadUIByPath(UIConst.UI_WORLDNAVIGATION_PATH);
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
    /// 小地图上显示的动态怪(角色ID)
    /// </summary>
    public static HashSet<int> DynamicMonsters = new HashSet<int>();

    /// <summary>
    /// 加一个动态怪到小地图
    /// </summary>
    public static void AddDynamicMonster(int roleID)
    {
        DynamicMonsters.Add(roleID);
    }

    /// <summary>
    /// 动态怪离开(死亡或离开视野)：从小地图去掉
    /// </summary>
    public static void RemoveDynamicMonster(int roleID)
    {
        DynamicMonsters.Remove(roleID);
    }
}
