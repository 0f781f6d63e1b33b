/*
 * Row of a level-range table, filled from XML attributes after the base TableVO fields.
 */
using Mellalia.Xml;

public class MeditateData : TableVO
{
    public int BindJinBi;
    public long Experience;
    public int MaxLevel;
    public int MinLevel;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("BindJinBi", ref BindJinBi);
        Experience = xml.GetAttributeLong("Experience", Experience);
        xml.ParseInt("MaxLevel", ref MaxLevel);
        xml.ParseInt("MinLevel", ref MinLevel);
    }
}
