namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 角色通用整数参数 (RoleCommonUseIntPamams) 的键
    /// </summary>
    public enum PlayerCommonInt
    {
        /// <summary>
        /// 月卡: 剩余天数*10 + 今天是否已领取
        /// </summary>
        MonthCardInfo = 28,
    }
}
