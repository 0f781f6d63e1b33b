/*
 * Holds one skill level-up table row: after the base class reads its shared fields, it reads the
 * four integer columns from the XML element.
 */
using Mellalia.Xml;

public class SkillLevelUpVO : TableVO
{
    public int MaxLevel;
    public int MoneyMulti;
    public int MoneyRate;
    public int NeedJinBi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("MaxLevel", ref MaxLevel);
        xml.ParseInt("MoneyMulti", ref MoneyMulti);
        xml.ParseInt("MoneyRate", ref MoneyRate);
        xml.ParseInt("NeedJinBi", ref NeedJinBi);
    }
}
