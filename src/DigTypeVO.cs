/*
 * Reads one row of a config table from XML, on top of the TableVO base fields. Goods and
 * newYearGood are kept as raw strings, and the level and ZhuanSheng bounds as integers.
 */
using Mellalia.Xml;

public class DigTypeVO : TableVO
{
    public string Goods;
    public int MaxLevel;
    public int MaxZhuanSheng;
    public int MinLevel;
    public int MinZhuanSheng;
    public string newYearGood;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Goods", ref Goods);
        xml.ParseInt("MaxLevel", ref MaxLevel);
        xml.ParseInt("MaxZhuanSheng", ref MaxZhuanSheng);
        xml.ParseInt("MinLevel", ref MinLevel);
        xml.ParseInt("MinZhuanSheng", ref MinZhuanSheng);
        xml.ParseStr("newYearGood", ref newYearGood);
    }
}
