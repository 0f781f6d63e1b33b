namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 窗口操作 (PlayGameControlEvents.EventWindowOperation 的参数)
    /// </summary>
    public static class WindowOperationTypes
    {
        public const int CloseActivityWindow = 0;
    }
}
