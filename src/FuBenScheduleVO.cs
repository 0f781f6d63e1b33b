using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class FuBenScheduleVO : TableVO
{
    public int MonsterDeathCounter;
    public int Pos;
    public int Radio;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("MonsterDeathCounter", ref MonsterDeathCounter);
        xml.ParseInt("Pos", ref Pos);
        xml.ParseInt("Radio", ref Radio);
    }
}
