using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class RobotVO : TableVO
{
    public int Camp;
    public int Occupation;
    public int PetMode;
    public int Wing;
    public int ZuoQiMode;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Camp", ref Camp);
        xml.ParseInt("Occupation", ref Occupation);
        xml.ParseInt("PetMode", ref PetMode);
        xml.ParseInt("Wing", ref Wing);
        xml.ParseInt("ZuoQiMode", ref ZuoQiMode);
    }

    public static RobotVO GetDataByID(int id)
    {
        return ConfigVO<RobotVO>.Instance.GetData(id);
    }
}
