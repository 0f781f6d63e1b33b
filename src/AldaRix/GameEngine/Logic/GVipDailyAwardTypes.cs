namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// VIP每日奖励的类型 (TCPGame.SpriteFetchVipDailyAward 的参数)
    /// </summary>
    public enum GVipDailyAwardTypes
    {
        // 修理装备
        Repair,
    }
}
