/*
 * One config row giving the JinBi and LingLi cost for a JieShu and Level pair. The two long
 * columns keep their current value when the attribute is missing, because that value is passed in
 * as the default.
 */
using Mellalia.Xml;

public class JueXingLevelCostVO : TableVO
{
    public int JieShu;
    public int Level;
    public long JinBi;
    public long LingLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("JieShu", ref JieShu);
        xml.ParseInt("Level", ref Level);
        JinBi = xml.GetAttributeLong("JinBi", JinBi);
        LingLi = xml.GetAttributeLong("LingLi", LingLi);
    }
}
