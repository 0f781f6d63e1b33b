using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class GemStonePointVO : TableVO
{

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);

    }
}
