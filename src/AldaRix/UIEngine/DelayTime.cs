namespace AldaRix.UIEngine
{
    /// <summary>
    /// 延时: a window's pending delay (ChatUILogic keeps one between two sends and drops it on
    /// close).
    /// </summary>
    public class DelayTime
    {
    }
}
