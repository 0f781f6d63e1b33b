/*
 * A config table row read from XML: three goods strings, plus the opening cost, opening type and
 * reward type as integers, copied after the base fields.
 */
using Mellalia.Xml;

public class ShenShengMoHeVO : TableVO
{
    public string Goods1;
    public string Goods2;
    public string Goods3;
    public int OpenCost;
    public int OpenType;
    public int RewardType;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Goods1", ref Goods1);
        xml.ParseStr("Goods2", ref Goods2);
        xml.ParseStr("Goods3", ref Goods3);
        xml.ParseInt("OpenCost", ref OpenCost);
        xml.ParseInt("OpenType", ref OpenType);
        xml.ParseInt("RewardType", ref RewardType);
    }
}
