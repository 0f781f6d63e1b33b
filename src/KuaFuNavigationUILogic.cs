using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 跨服(深渊位面)地图: 地图界面的深渊位面页, 跨服主界面也打开它. 列出跨服地图(SettingMap.xml), 点一张且满足进入深渊的
/// 条件(Global.KuaFuEnter)时去那里(RUNTOMAP)
/// </summary>
public class KuaFuNavigationUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_MapGrid = "MapGrid";
    private const string n_MapItem = "MapItem";
    private const string n_Name = "Name";

    private TMButton m_CloseBtn;
    private GameObject m_MapGrid;
    private GameObject m_MapItem;

    public KuaFuNavigationUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_DeepMineMap;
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
        LoadUIByPath(UIConst.UI_KUAFUNAVIGATION_PATH);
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
    /// 跨服地图的名字
    /// </summary>
    private void ShowMaps()
    {
        if (m_MapGrid == null || m_MapItem == null)
        {
            return;
        }
        ListView<SettingMapVO> maps = ConfigVO<SettingMapVO>.Instance.GetDataList();
        for (int i = 0; i < maps.Count; i++)
        {
            SettingMapVO map = maps[i];
            if (!Global.isKuaFuMap(map.ID, false))
            {
                continue;
            }
            GameObject obj = NGUITools.AddChild(m_MapGrid, m_MapItem);
            obj.SetActive(true);
            obj.name = map.ID.ToString();
            UILabel name = GetLabel(n_Name, obj);
            if (name != null)
            {
                name.text = map.Name;
            }
            UIEventListener.Get(obj).onClick = delegate (GameObject go) { GoToMap(map.ID); };
        }
        UIGrid grid = m_MapGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    private void GoToMap(int mapCode)
    {
        if (!Global.KuaFuEnter(mapCode))
        {
            return;
        }
        GameInstance.Game.SpriteGotToMap(mapCode);
        CloseByPublicUI(null, false);
    }
}
