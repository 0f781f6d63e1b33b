using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class RedBagParamVO : TableVO
{
    public string Params;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Params", ref Params);
    }
}
