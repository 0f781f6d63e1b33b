using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ShangChengFenYeVO : TableVO
{
    public int FenYeID;
    public string Name;
    public int TabID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("FenYeID", ref FenYeID);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("TabID", ref TabID);

        Name = TMLocalization.Get(Name);
    }
}
