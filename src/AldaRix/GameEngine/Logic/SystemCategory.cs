namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 功能编号 (Global.IsForbidFun)
    /// </summary>
    public static class SystemCategory
    {
        public const int DailyRewardTask = 0;
    }
}
