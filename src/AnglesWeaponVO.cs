/*
 * Config row that adds one integer read from the AnglesWeaponID attribute.
 */
using Mellalia.Xml;

public class AnglesWeaponVO : TableVO
{
    public int AnglesWeaponID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("AnglesWeaponID", ref AnglesWeaponID);
    }
}
