namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 福利窗口的编号: the server's reply names the window it is for
    /// </summary>
    public enum FuLiWindowID
    {
        ShouChong2,
        ShouChong_new,
        ChongZhi,
        Chong,
        TeHui,
    }
}
