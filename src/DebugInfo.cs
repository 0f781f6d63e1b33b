/// <summary>
/// 调试显示的开关 (测试界面)
/// </summary>
public class DebugInfo
{
    /// <summary>
    /// Created on the first read of Instance and shared after that, so ShowAnQuanQu set in one
    /// place is seen everywhere.
    /// </summary>
    private static DebugInfo s_Instance;

    public static DebugInfo Instance
    {
        get
        {
            if (null == s_Instance)
            {
                s_Instance = new DebugInfo();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 显示安全区
    /// </summary>
    public bool ShowAnQuanQu;
}
