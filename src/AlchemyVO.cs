using AldaRix.Common;
using Mellalia.Xml;

public class AlchemyVO : TableVO
{
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
    }
}
