/*
 * Holds one row's RongLian attribute, parsed as a double from its XML element.
 */
using Mellalia.Xml;

public class RongLianLevelupItemVO : TableVO
{
    public double RongLian;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        RongLian = xml.GetAttributeDouble("RongLian", RongLian);
    }
}
