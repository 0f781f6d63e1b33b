/*
 * One row of the feast event table, read from XML, holding the place, NPC, times, count and
 * rewards.
 */
using Mellalia.Xml;

public class GleeFeastAwardVO : TableVO
{
    public string BeginTime;
    public int ConductBindJinBi;
    public int MapCode;
    public int NPCID;
    public string OverTime;
    public string Picture;
    public int SumNum;
    public int X;
    public int Y;
    public int ZhanGongAward;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Picture", ref Picture);
        // BeginTime, OverTime and Picture are kept as raw strings, with no parsing or
        // localization.
        xml.ParseStr("BeginTime", ref BeginTime);
        xml.ParseInt("ConductBindJinBi", ref ConductBindJinBi);
        xml.ParseInt("MapCode", ref MapCode);
        xml.ParseInt("NPCID", ref NPCID);
        xml.ParseStr("OverTime", ref OverTime);
        xml.ParseInt("SumNum", ref SumNum);
        xml.ParseInt("X", ref X);
        xml.ParseInt("Y", ref Y);
        xml.ParseInt("ZhanGongAward", ref ZhanGongAward);
    }
}
