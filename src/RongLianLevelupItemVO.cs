using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class RongLianLevelupItemVO : TableVO
{
    public int RongLian;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("RongLian", ref RongLian);
    }
}
