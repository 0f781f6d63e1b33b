/*
 * Table row whose GoodsID, MaxRank and MinRank are kept as raw strings from the XML attributes,
 * unparsed.
 */
using Mellalia.Xml;

public class JingJiVO : TableVO
{
    public string GoodsID;
    public string MaxRank;
    public string MinRank;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("GoodsID", ref GoodsID);
        xml.ParseStr("MaxRank", ref MaxRank);
        xml.ParseStr("MinRank", ref MinRank);
    }
}
