using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class SkillActionsVO : TableVO
{
    public int StartTime;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("StartTime", ref StartTime);
    }
}
