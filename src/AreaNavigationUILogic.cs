/*
 * Full-screen map window for the current map. After the prefab loads, OnUILoadFinish sets the map
 * name and builds one grid row per entry in the map's npcs.xml. Clicking a row calls GoToNpc.
 * InitializeComponent hides the NpcItem template and the monster-count label.
 * RefreshDynamicMonsterInfo shows the label once a count arrives. m_DynamicMonsterCount and
 * m_QiZhiPos keep the last values passed to the two Refresh methods.
 */
using System.Collections.Generic;
using Server.Data;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Mellalia.Xml;
using UnityEngine;

/// <summary>
/// 区域地图(小地图): 当前地图的名字和它的NPC(MapSettings/地图编号/npcs.xml), 点一个NPC自动寻路过去并打开它的对话;
/// 副本里有动态怪时显示怪的数量
/// </summary>
public class AreaNavigationUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_MapName = "MapName";
    private const string n_NpcGrid = "NpcGrid";
    private const string n_NpcItem = "NpcItem";
    private const string n_Name = "Name";
    private const string n_MonsterNum = "MonsterNum";

    private TMButton m_CloseBtn;
    private UILabel m_MapName;
    private GameObject m_NpcGrid;
    private GameObject m_NpcItem;
    private UILabel m_MonsterNum;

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
        m_MapName = GetLabel(n_MapName);
        m_NpcGrid = GetGameObject(n_NpcGrid);
        m_NpcItem = GetGameObject(n_NpcItem);
        if (m_NpcItem != null)
        {
            m_NpcItem.SetActive(false);
        }
        m_MonsterNum = GetLabel(n_MonsterNum);
        if (m_MonsterNum != null)
        {
            m_MonsterNum.gameObject.SetActive(false);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowMapNpcs();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 当前地图的名字和NPC列表
    /// </summary>
    private void ShowMapNpcs()
    {
        // Read once and captured by every row's click handler, so rows keep targeting the map that
        // was current when the list was built.
        int mapCode = Global.Data.roleData.MapCode;
        if (m_MapName != null)
        {
            m_MapName.text = SettingMapVOLogic.GetMapNameByCode(mapCode);
        }
        XElement npcs = ConfigMap.GetGameMapSettingsXml(mapCode, "npcs.xml");
        // A missing npcs.xml, grid or template leaves the list empty, although the map name is
        // still set.
        if (npcs == null || m_NpcGrid == null || m_NpcItem == null)
        {
            return;
        }
        List<XElement> rows = npcs.Elements();
        for (int i = 0; i < rows.Count; i++)
        {
            // A row without a Code attribute gets -1, which also becomes its object name; a
            // missing X or Y defaults to 0.
            int npcID = rows[i].GetAttributeInt("Code", -1);
            Point pos = new Point(rows[i].GetAttributeInt("X", 0), rows[i].GetAttributeInt("Y", 0));
            // Each row is a copy of the hidden template, so it must be activated.
            GameObject obj = NGUITools.AddChild(m_NpcGrid, m_NpcItem);
            obj.SetActive(true);
            obj.name = npcID.ToString();
            UILabel name = GetLabel(n_Name, obj);
            if (name != null)
            {
                name.text = NPCInfoVOLogic.GetNPCNameByID(npcID);
            }
            // pos is declared inside the loop, so each closure keeps its own row's position rather
            // than the last one.
            UIEventListener.Get(obj).onClick = delegate (GameObject go) { GoToNpc(mapCode, pos); };
        }
        UIGrid grid = m_NpcGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            // Asks UIGrid to lay out the new children on its next update.
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// 自动寻路到NPC旁, 到了打开它的对话; 能走时关掉地图
    /// </summary>
    private void GoToNpc(int mapCode, Point pos)
    {
        // EXTACTION_NPCDLG asks the pathing to open the NPC's dialog on arrival. Only a true
        // result closes the map, so a failed path leaves the window open.
        if (Global.Data.GameScene.AutoFindRoad(mapCode, pos, 2, ExtActionTypes.EXTACTION_NPCDLG, -1, true))
        {
            CloseByPublicUI(null, false);
        }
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
        // Example: RefreshDynamicMonsterInfo(5, 101) stores 101→5, replacing any earlier count for
        // map 101, and shows "5". The label always shows the latest count, whichever map it came
        // for.
        m_DynamicMonsterCount[mapCode] = monstersInMap;
        if (m_MonsterNum != null)
        {
            m_MonsterNum.gameObject.SetActive(true);
            m_MonsterNum.text = monstersInMap.ToString();
        }
    }

    public void RefreshMonstersOnMapByShenYuanZhengBa(KFLDQiZhiPos data)
    {
        m_QiZhiPos = data;
    }
}
