using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class GeRenBossVO : TableVO
{
    public int DifficultyTypeText;
    public int FuBenID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("DifficultyTypeText", ref DifficultyTypeText);
        xml.ParseInt("FuBenID", ref FuBenID);
    }
}
