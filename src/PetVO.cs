using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class PetVO : TableVO
{
    public int BasecPropertyDir;
    public int BasicStar;
    public int UiPos;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("BasecPropertyDir", ref BasecPropertyDir);
        xml.ParseInt("BasicStar", ref BasicStar);
        xml.ParseInt("UiPos", ref UiPos);
    }
}
