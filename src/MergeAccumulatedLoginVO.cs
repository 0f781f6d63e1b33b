using AldaRix.Common;
using Mellalia.Xml;

public class MergeAccumulatedLoginVO : TableVO
{
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
    }
}
