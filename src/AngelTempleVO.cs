/*
 * Config row that adds a BossID integer read from its BossID attribute.
 */
using Mellalia.Xml;

public class AngelTempleVO : TableVO
{
    public int BossID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("BossID", ref BossID);
    }
}
