using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class FuLiTabVO : TableVO
{
    public int Switch;
    public int group;
    public string name;
    public bool recommand;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Switch", ref Switch);
        xml.ParseInt("group", ref group);
        xml.ParseStr("name", ref name);
        recommand = xml.GetAttributeInt("recommand", 0) != 0;

        name = TMLocalization.Get(name);
    }
}
