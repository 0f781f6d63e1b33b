/*
 * Reads one siege schedule row after the base fields. EnrollTime is an int, while TimeEnd,
 * TimePoints and WeekPoints stay as unparsed strings.
 */
using Mellalia.Xml;

public class SiegeWarfareVO : TableVO
{
    public int EnrollTime;
    public string TimeEnd;
    public string TimePoints;
    public string WeekPoints;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("EnrollTime", ref EnrollTime);
        xml.ParseStr("TimeEnd", ref TimeEnd);
        xml.ParseStr("TimePoints", ref TimePoints);
        xml.ParseStr("WeekPoints", ref WeekPoints);
    }
}
