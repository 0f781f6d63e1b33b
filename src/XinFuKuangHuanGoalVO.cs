using AldaRix.Common;
using Mellalia.Xml;

public class XinFuKuangHuanGoalVO : TableVO
{
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
    }
}
