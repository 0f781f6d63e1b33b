/*
 * A cross-server version of the world map window. It reuses WorldNavigationUILogic and overrides
 * only four things: the window type, the layout path, which maps are listed, and what clicking a
 * map does.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;

/// <summary>
/// 跨服(深渊位面)地图: 地图界面的深渊位面页, 跨服主界面也打开它. 同世界地图, 列出的是跨服地图, 点一张且满足进入深渊的
/// 条件(Global.KuaFuEnter)时去那里(RUNTOMAP)
/// </summary>
public class KuaFuNavigationUILogic : WorldNavigationUILogic
{
    public KuaFuNavigationUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_DeepMineMap;
    }

    protected override string LayoutPath
    {
        get { return UIConst.UI_KUAFUNAVIGATION_PATH; }
    }

    protected override bool ShowsMap(SettingMapVO map)
    {
        // Only maps that Global.isKuaFuMap accepts are listed.
        return Global.isKuaFuMap(map.ID, false);
    }

    protected override void GoToMap(int mapCode)
    {
        // When Global.KuaFuEnter refuses, nothing is sent and the window stays open.
        if (!Global.KuaFuEnter(mapCode))
        {
            return;
        }
        GameInstance.Game.SpriteGotToMap(mapCode);
        CloseByPublicUI(null, false);
    }
}
