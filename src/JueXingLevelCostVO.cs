using Mellalia.Xml;

public class JueXingLevelCostVO : TableVO
{
    public long JinBi;
    public long LingLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        JinBi = xml.GetAttributeLong("JinBi", JinBi);
        LingLi = xml.GetAttributeLong("LingLi", LingLi);
    }
}
