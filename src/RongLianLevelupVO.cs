using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class RongLianLevelupVO : TableVO
{

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);

    }
}
