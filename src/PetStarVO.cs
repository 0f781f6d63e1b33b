using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class PetStarVO : TableVO
{
    public string ActivateMagics;
    public int StarID;
    public int StarLevel;
    public int petId;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("ActivateMagics", ref ActivateMagics);
        xml.ParseInt("StarID", ref StarID);
        xml.ParseInt("StarLevel", ref StarLevel);
        xml.ParseInt("petId", ref petId);
    }
}
