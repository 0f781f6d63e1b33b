/*
 * Reads one decoration row from XML into public fields, on top of the TableVO base fields. Limit
 * becomes true for any nonzero value; 0 is passed as the fallback.
 */
using Mellalia.Xml;

public class DecorationVO : TableVO
{
    public int HangPos;
    public bool Limit;
    public string ResName;
    public string Sound;
    public int StartTime;
    public float Duration;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseFloat("Duration", ref Duration);
        xml.ParseStr("Sound", ref Sound);
        Limit = xml.GetAttributeInt("Limit", 0) != 0;
        xml.ParseInt("HangPos", ref HangPos);
        xml.ParseStr("ResName", ref ResName);
        xml.ParseInt("StartTime", ref StartTime);
    }
}
