using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class TianFuPropertyVO : TableVO
{
    public int EffectType;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("EffectType", ref EffectType);
    }
}
