using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class GemStoneAttributeVO : TableVO
{
    public string TotalPoint;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("TotalPoint", ref TotalPoint);
    }
}
