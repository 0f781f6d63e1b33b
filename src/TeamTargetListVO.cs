using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class TeamTargetListVO : TableVO
{
    public string Data;
    public int Group;
    public string Level;
    public string Name;
    public string NameStr;
    public string NameWithoutParam;
    public int type;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Data", ref Data);
        xml.ParseInt("Group", ref Group);
        xml.ParseStr("Level", ref Level);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("NameStr", ref NameStr);
        xml.ParseStr("NameWithoutParam", ref NameWithoutParam);
        xml.ParseInt("type", ref type);

        Name = TMLocalization.Get(Name);
        NameStr = TMLocalization.Get(NameStr);
        NameWithoutParam = TMLocalization.Get(NameWithoutParam);
    }
}
