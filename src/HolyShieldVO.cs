/*
 * Reads ShieldHP from the row's XML as a long; when the attribute is missing, the current value
 * stays.
 */
using Mellalia.Xml;

public class HolyShieldVO : TableVO
{
    public long ShieldHP;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        ShieldHP = xml.GetAttributeLong("ShieldHP", ShieldHP);
    }
}
