namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 商品的编号是什么 (IDType)
    /// </summary>
    public enum ItemIDType
    {
        // 商城图标的购买事件：KuaFuStoreUILogic 的同一段按 IDType == 8 判断 (TipsOperationTypes.Goumai)
        GoodsIDs = 8,
    }
}
