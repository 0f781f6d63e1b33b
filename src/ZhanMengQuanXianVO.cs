/*
 * A config row that pairs the integer ShengJi with the string ZhiWei, both read from XML
 * unchanged.
 */
using Mellalia.Xml;

public class ZhanMengQuanXianVO : TableVO
{
    public int ShengJi;
    public string ZhiWei;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("ShengJi", ref ShengJi);
        xml.ParseStr("ZhiWei", ref ZhiWei);
    }
}
