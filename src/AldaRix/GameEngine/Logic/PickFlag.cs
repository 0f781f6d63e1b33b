namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品是否可用 (GoodsData.nIsPick)
    /// </summary>
    public enum PickFlag
    {
        CAN_USE,
    }
}
