/*
 * Builds a full-screen window that lists maps from the SettingMapVO configuration. Each row shows
 * the map's name and formatted level, and a click on a row asks to travel there.
 * InitializeComponent keeps the grid and the hidden row template, and ShowMaps clones the template
 * once loading finishes. Subclasses can change the layout, the filter and the click action through
 * LayoutPath, ShowsMap and GoToMap. The static DynamicMonsters set does not belong to any window
 * instance and is shared by everyone who calls its add and remove methods.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 世界地图: 普通(野外)地图的列表(SettingMap.xml), 点一张去那里(RUNTOMAP, 服务器回寻路的目标点); 等级不够或已在那里时提示
/// </summary>
public class WorldNavigationUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_MapGrid = "MapGrid";
    private const string n_MapItem = "MapItem";
    private const string n_Name = "Name";
    private const string n_Level = "Level";

    private TMButton m_CloseBtn;
    private GameObject m_MapGrid;
    private GameObject m_MapItem;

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
        // LayoutPath is virtual, so a subclass can load another prefab with the same logic.
        LoadUIByPath(LayoutPath);
        OpenForm();
    }

    /// <summary>
    /// 界面的预设
    /// </summary>
    protected virtual string LayoutPath
    {
        get { return UIConst.UI_WORLDNAVIGATION_PATH; }
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_MapGrid = GetGameObject(n_MapGrid);
        m_MapItem = GetGameObject(n_MapItem);
        if (m_MapItem != null)
        {
            m_MapItem.SetActive(false);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowMaps();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 列出的地图: 普通地图
    /// </summary>
    protected virtual bool ShowsMap(SettingMapVO map)
    {
        return (SceneUIClasses)map.MapType == SceneUIClasses.Normal;
    }

    /// <summary>
    /// 列出的地图的名字和要求的等级
    /// </summary>
    private void ShowMaps()
    {
        // Without the grid or the template, nothing is listed.
        if (m_MapGrid == null || m_MapItem == null)
        {
            return;
        }
        ListView<SettingMapVO> maps = ConfigVO<SettingMapVO>.Instance.GetDataList();
        for (int i = 0; i < maps.Count; i++)
        {
            SettingMapVO map = maps[i];
            if (!ShowsMap(map))
            {
                continue;
            }
            GameObject obj = NGUITools.AddChild(m_MapGrid, m_MapItem);
            obj.SetActive(true);
            // Each row is named after the map ID.
            obj.name = map.ID.ToString();
            UILabel name = GetLabel(n_Name, obj);
            if (name != null)
            {
                name.text = map.Name;
            }
            UILabel level = GetLabel(n_Level, obj);
            if (level != null)
            {
                level.text = Global.SetLevel(map.Level, true);
            }
            // map is declared inside the loop, so each row's closure keeps its own map.
            UIEventListener.Get(obj).onClick = delegate (GameObject go) { GoToMap(map.ID); };
        }
        UIGrid grid = m_MapGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            // repositionNow makes UIGrid lay out its children on its next update, not immediately.
            grid.repositionNow = true;
        }
    }

    protected virtual void GoToMap(int mapCode)
    {
        // When CanTransport refuses, nothing is sent and the window stays open.
        if (!Super.CanTransport(mapCode))
        {
            return;
        }
        // If the player is already on that map, a hint is shown and the window stays open.
        if (Global.Data.roleData.MapCode == mapCode)
        {
            Super.HintMainText(DalbeNo.GetStringByLocalization("STR_MA_SAME_MAP"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // The request is sent and the window closes at once, without waiting for the server's
        // reply.
        GameInstance.Game.SpriteGotToMap(mapCode);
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
