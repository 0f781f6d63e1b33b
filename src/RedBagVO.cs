/*
 * Table row for a red packet kind: a required level plus minimum and maximum player and ZuanShi
 * values, all read as integers after the base columns.
 */
using Mellalia.Xml;

public class RedBagVO : TableVO
{
    public int NeedLv;
    public int PlayerMax;
    public int PlayerMin;
    public int ZuanShiMax;
    public int ZuanShiMin;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("NeedLv", ref NeedLv);
        xml.ParseInt("PlayerMax", ref PlayerMax);
        xml.ParseInt("PlayerMin", ref PlayerMin);
        xml.ParseInt("ZuanShiMax", ref ZuanShiMax);
        xml.ParseInt("ZuanShiMin", ref ZuanShiMin);
    }
}
