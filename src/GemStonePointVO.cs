/*
 * Maps a goods ID to the point value it adds to the gem point total.
 */
using Mellalia.Xml;

public class GemStonePointVO : TableVO
{
    public int Point;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Point", ref Point);

    }

    /// <summary>
    /// 宝石物品 goodsID 的宝石点数，不是宝石时为 0
    /// </summary>
    public static int GetPointByGoodId(int goodsID)
    {
        // Rows are looked up by goods ID, so any item without a row counts as 0.
        GemStonePointVO vo = ConfigVO<GemStonePointVO>.Instance.GetData(goodsID);
        return vo != null ? vo.Point : 0;
    }
}
