using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class WingVO : TableVO
{
    public int Name;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Name", ref Name);
    }
}
