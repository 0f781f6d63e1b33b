/*
 * Loads one table row from XML, plus its NeedExp integer.
 */
using Mellalia.Xml;

public class MuVipVO : TableVO
{
    public int NeedExp;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("NeedExp", ref NeedExp);
    }
}
