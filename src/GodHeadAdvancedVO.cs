/*
 * Reads a row's DivinityLimit and LingLi integers from XML, after the base TableVO fields.
 */
using Mellalia.Xml;

public class GodHeadAdvancedVO : TableVO
{
    public int DivinityLimit;
    public int LingLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("DivinityLimit", ref DivinityLimit);
        xml.ParseInt("LingLi", ref LingLi);
    }
}
