/// <summary>
/// 物品表的行，按物品 ID
/// </summary>
public static class ConfigGoods
{
    public static GoodVO GetGoodsXmlNodeByID(int goodsID)
    {
        return ConfigVO<GoodVO>.Instance.GetData(goodsID);
    }
}
