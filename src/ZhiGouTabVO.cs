using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ZhiGouTabVO : TableVO
{
    public string Name;
    public int Open;
    public int Picture;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("Open", ref Open);
        xml.ParseInt("Picture", ref Picture);

        Name = TMLocalization.Get(Name);
    }
}
