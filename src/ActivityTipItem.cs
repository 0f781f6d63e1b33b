using AldaRix.GameEngine.Logic;

/// <summary>
/// 活动提示项 (红点): one tip type, whether it is lit, its count and the handlers that show it.
/// </summary>
public class ActivityTipItem
{
    public int Type;

    /// <summary>
    /// 是否点亮
    /// </summary>
    public bool IsActive;

    /// <summary>
    /// 计数 (a tip with a count is lit while the count is above zero)
    /// </summary>
    public int Count;

    /// <summary>
    /// 普通活动: the activity group and the window the tip belongs to (AddNormalActivityTips)
    /// </summary>
    public int Group = -1;
    public int UIID = -1;

    /// <summary>
    /// 显示这个提示的回调
    /// </summary>
    public ActivityTipEventHandler Handlers;

    public ActivityTipItem(int type)
    {
        Type = type;
    }

    /// <summary>
    /// 通知所有回调
    /// </summary>
    public void Notify()
    {
        if (Handlers != null)
        {
            Handlers(Type, this);
        }
    }
}
