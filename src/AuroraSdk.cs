using AldaRix.JavaPlugins;

/// <summary>
/// 启动器(Aurora)的悬浮窗: 平台开关 PlatformLuncherOpenState 打开时可用, 进入选角色后停止
/// </summary>
public static class AuroraSdk
{
    /// <summary>
    /// 启动器功能是否可用
    /// </summary>
    public static bool m_enable;

    /// <summary>
    /// 停止启动器
    /// </summary>
    public static void stop()
    {
        if (!m_enable)
        {
            return;
        }
        MUDebug.Log("AuroraSdk.stop");
        QMQJJava.CallActivity("AuroraStop");
    }
}
