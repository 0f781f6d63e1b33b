using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class FuLiMeiRiVO : TableVO
{
    public int FanBei;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("FanBei", ref FanBei);
    }
}
