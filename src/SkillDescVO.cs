using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class SkillDescVO : TableVO
{
    public string AoyiDesc;
    public string Desc1;
    public string Desc2;
    public int IsPercent1;
    public int IsPercent2;
    public int Origin1;
    public int Origin2;
    public int Rate1;
    public int Rate2;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("AoyiDesc", ref AoyiDesc);
        xml.ParseStr("Desc1", ref Desc1);
        xml.ParseStr("Desc2", ref Desc2);
        xml.ParseInt("IsPercent1", ref IsPercent1);
        xml.ParseInt("IsPercent2", ref IsPercent2);
        xml.ParseInt("Origin1", ref Origin1);
        xml.ParseInt("Origin2", ref Origin2);
        xml.ParseInt("Rate1", ref Rate1);
        xml.ParseInt("Rate2", ref Rate2);

        AoyiDesc = TMLocalization.Get(AoyiDesc);
        Desc1 = TMLocalization.Get(Desc1);
        Desc2 = TMLocalization.Get(Desc2);
    }
}
