namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品是否已装备 (GoodsData.Using)
    /// </summary>
    public enum GoodsPosition
    {
        GridOff = 0,
        GridOn = 1,
    }
}
