/// <summary>
/// 兑换活动的开放时间（服务器下发的 ClientConfigExchange.Time），福利界面显示
/// </summary>
public static class OpenTimeClass
{
    public static string openTime = string.Empty;
}
