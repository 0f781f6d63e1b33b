/*
 * Reads one skill description row: two rate and origin pairs with their percent flags, and three
 * text keys.
 */
using Mellalia.Xml;

public class SkillDescVO : TableVO
{
    public string AoyiDesc;
    public string Desc1;
    public string Desc2;
    public bool IsPercent1;
    public bool IsPercent2;
    public double Origin1;
    public double Origin2;
    public double Rate1;
    public double Rate2;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        Rate2 = xml.GetAttributeDouble("Rate2", Rate2);
        Rate1 = xml.GetAttributeDouble("Rate1", Rate1);
        Origin2 = xml.GetAttributeDouble("Origin2", Origin2);
        Origin1 = xml.GetAttributeDouble("Origin1", Origin1);
        // Any nonzero value sets the flag.
        IsPercent2 = xml.GetAttributeInt("IsPercent2", 0) != 0;
        IsPercent1 = xml.GetAttributeInt("IsPercent1", 0) != 0;
        xml.ParseStr("AoyiDesc", ref AoyiDesc);
        xml.ParseStr("Desc1", ref Desc1);
        xml.ParseStr("Desc2", ref Desc2);

        // Localization runs after all parsing, so these fields end up holding display text rather
        // than keys.
        AoyiDesc = TMLocalization.Get(AoyiDesc);
        Desc1 = TMLocalization.Get(Desc1);
        Desc2 = TMLocalization.Get(Desc2);
    }
}
