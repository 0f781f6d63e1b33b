/*
 * Parses one config row whose GoodsID column is kept as a raw string.
 */
using Mellalia.Xml;

public class MonsterGoodsListVO : TableVO
{
    public string GoodsID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("GoodsID", ref GoodsID);
    }
}
