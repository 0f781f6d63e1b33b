/*
 * Gem config row: after the base fields it reads InsertLv and GemToGroove from the element, and
 * GetBaoShiVO looks a row up by goods ID in the shared table.
 */
using Mellalia.Xml;

public class BaoShiVO : TableVO
{
    public int GemToGroove;
    public int InsertLv;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("InsertLv", ref InsertLv);
        xml.ParseInt("GemToGroove", ref GemToGroove);
    }

    public static BaoShiVO GetBaoShiVO(int goodsID)
    {
        return ConfigVO<BaoShiVO>.Instance.GetData(goodsID);
    }
}
