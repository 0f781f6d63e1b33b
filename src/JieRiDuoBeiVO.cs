using AldaRix.Common;
using Mellalia.Xml;

public class JieRiDuoBeiVO : TableVO
{
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
    }
}
