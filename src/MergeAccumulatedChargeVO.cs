using AldaRix.Common;
using Mellalia.Xml;

public class MergeAccumulatedChargeVO : TableVO
{
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
    }
}
