namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 活动窗口的页 (PlayZone.OPenHuoDongWindow 的参数)
    /// </summary>
    public enum GActivityTypes
    {
        // 战场报名
        BattleFieldSignup,
    }
}
