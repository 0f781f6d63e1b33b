using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class GeRenYunShiVO : TableVO
{
    public string Name;
    public string PinZhi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("PinZhi", ref PinZhi);

        Name = TMLocalization.Get(Name);
    }
}
