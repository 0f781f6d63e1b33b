/*
 * Announcement window that reuses GongGaoLogic unchanged. It differs only in reporting its own
 * window type and loading the UI_PLGONGGAO_PATH prefab.
 */
using AldaRix.UIEngine;

/// <summary>
/// 平台公告 (进入游戏时): 与服务器公告一样显示本平台的公告
/// </summary>
public class PLGongGaoLogic : GongGaoLogic
{
    public PLGongGaoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PLGongGao;
    }

    protected override string UIPath()
    {
        return UIConst.UI_PLGONGGAO_PATH;
    }
}
