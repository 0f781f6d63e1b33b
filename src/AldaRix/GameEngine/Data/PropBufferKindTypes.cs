namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// 属性Buffer物品的种类 (EquipManager.GetBufferGoodsID): 武学, 经脉
    /// </summary>
    public enum PropBufferKindTypes
    {
        PBKT_WUXUE,
        PBKT_JINGMAI,
    }
}
