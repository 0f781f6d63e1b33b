/// <summary>
/// 活动窗口打开时显示的页
/// </summary>
public enum ActivityPart_enum
{
}

/// <summary>
/// 活动窗口里指定打开的日常活动详情 (the number the server or a link gives)
/// </summary>
public enum RiChangPart_enum
{
}
