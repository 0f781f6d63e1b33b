namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 商品的编号是什么 (IDType)
    /// </summary>
    public enum ItemIDType
    {
        GoodsIDs,
    }
}
