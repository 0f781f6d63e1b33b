using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ZhiGouItemVO : TableVO
{
    public string Goods;
    public string jiage;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Goods", ref Goods);
        xml.ParseStr("jiage", ref jiage);
    }
}
