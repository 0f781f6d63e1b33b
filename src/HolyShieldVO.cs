using AldaRix.Common;
using Mellalia.Xml;

public class HolyShieldVO : TableVO
{
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
    }
}
