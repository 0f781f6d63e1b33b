namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 背包的页 (GoodVO.BeiBaoType): 0 为不分页(全部)
    /// </summary>
    public enum TabPageIndex
    {
        BeiBao_All = 0,
        BeiBao_Animal,
    }
}
