namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品的位置 (GoodsData.Site)
    /// </summary>
    public enum GoodsSite
    {
        GoodsSite_PACK = 0,
    }
}
