namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品所在的位置 (GoodsData.Site): 背包, 摆摊
    /// </summary>
    public enum EquipGoodsSite
    {
        Backpack = 0,
        // 摆摊出售中的物品在 -1 (PlayZone.Responds.MarketAndConsignment: 上架的物品 Site = -1，下架时 Site == -1 改回 0)
        Stall = -1,
    }
}
