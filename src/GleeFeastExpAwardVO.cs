/*
 * Reads one table row's exp, maxlvl, minlvl and type integers from its XML element, after the base
 * TableVO fields are read.
 */
using Mellalia.Xml;

public class GleeFeastExpAwardVO : TableVO
{
    public int exp;
    public int maxlvl;
    public int minlvl;
    public int type;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("exp", ref exp);
        xml.ParseInt("maxlvl", ref maxlvl);
        xml.ParseInt("minlvl", ref minlvl);
        xml.ParseInt("type", ref type);
    }
}
