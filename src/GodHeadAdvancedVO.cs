using Mellalia.Xml;

public class GodHeadAdvancedVO : TableVO
{
    public string DivinityLimit;
    public int LingLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("DivinityLimit", ref DivinityLimit);
        xml.ParseInt("LingLi", ref LingLi);
    }
}
