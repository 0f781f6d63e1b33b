namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品所在的位置 (GoodsData.Site): 背包, 摆摊
    /// </summary>
    public enum EquipGoodsSite
    {
        Backpack = 0,
        Stall,
    }
}
