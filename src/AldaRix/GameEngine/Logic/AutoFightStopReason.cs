namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 停止自动战斗的原因
    /// </summary>
    public enum AutoFightStopReason
    {
        None,
    }
}
