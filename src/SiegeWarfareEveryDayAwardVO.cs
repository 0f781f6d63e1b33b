/*
 * Reads one daily siege award row after the base fields: experience, goods text, ZhanGong and
 * Status.
 */
using Mellalia.Xml;

public class SiegeWarfareEveryDayAwardVO : TableVO
{
    public int DayExp;
    public string DayGoods;
    public int DayZhanGong;
    public int Status;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("DayExp", ref DayExp);
        // DayGoods is kept as raw text and is not split here.
        xml.ParseStr("DayGoods", ref DayGoods);
        xml.ParseInt("DayZhanGong", ref DayZhanGong);
        xml.ParseInt("Status", ref Status);
    }
}
