/*
 * Reuses the GongGaoLogic announcement window and changes only its reported window type and the
 * prefab path it loads.
 */
using AldaRix.UIEngine;

/// <summary>
/// 公告 (海外版完成第一个主线任务后): 与服务器公告一样显示本平台的公告
/// </summary>
public class TWGongGaoUI_Logic : GongGaoLogic
{
    public TWGongGaoUI_Logic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TW_GongGaoUI;
    }

    protected override string UIPath()
    {
        return UIConst.UI_TWGONGGAO_PATH;
    }
}
