namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 设置心情的结果 (服务器返回)
    /// </summary>
    public enum STBillBoard
    {
        Success = 0,
        NotenoughZS,
        Fail,
    }
}
