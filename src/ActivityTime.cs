using System;

/// <summary>
/// 活动的一段开放时间
/// </summary>
public class ActivityTime
{
    public DateTime FromTime;
    public DateTime ToTime;
}
