/*
 * A table row type that adds only a lookup: a goods ID counts as listed when the table has a row
 * for it.
 */
using Mellalia.Xml;

public class GoodsSpiritVO : TableVO
{

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);

    }

    /// <summary>
    /// 这个物品在器灵表里（按物品 ID）
    /// </summary>
    public static bool IsSpirtGoods(int goodsID)
    {
        return ConfigVO<GoodsSpiritVO>.Instance.GetData(goodsID) != null;
    }
}
