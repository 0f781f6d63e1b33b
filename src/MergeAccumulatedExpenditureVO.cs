using AldaRix.Common;
using Mellalia.Xml;

public class MergeAccumulatedExpenditureVO : TableVO
{
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
    }
}
