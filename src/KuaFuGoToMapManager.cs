using UnityEngine;

public class KuaFuGoToMapManager
{

    /// <summary>
    /// 要去的跨服地图和传送点 (跨服后继续前往)
    /// </summary>
    public static int TargetMapCode = -1;
    public static int TargetX = -1;
    public static int TargetY = -1;

    /// <summary>
    /// 清除要去的跨服地图; clearAll 为 false 时 (切换跨服服务器) 保留目标
    /// </summary>
    public static void ClearData(bool clearAll)
    {
        if (!clearAll)
        {
            return;
        }
        TargetMapCode = -1;
        TargetX = -1;
        TargetY = -1;
    }
}
