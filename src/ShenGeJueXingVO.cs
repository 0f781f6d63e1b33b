using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ShenGeJueXingVO : TableVO
{
    public string GoodIdStrs;
    public long JinBi;
    public long LingLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("GoodIdStrs", ref GoodIdStrs);
        JinBi = xml.GetAttributeLong("JinBi", JinBi);
        LingLi = xml.GetAttributeLong("LingLi", LingLi);
    }
}
