/*
 * Config row for awakening activation costs and weapons, filled from XML attributes by CopyFrom.
 */
using Mellalia.Xml;

public class ShenGeJueXingVO : TableVO
{
    public string[] GoodIdStrs;
    public long JinBi;
    public long LingLi;
    public string WeaponGoods;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        string goodIdStrs = xml.GetAttributeStr("GoodIdStrs");
        // An empty attribute gives an empty array, so GoodIdStrs is never null after loading.
        GoodIdStrs = string.IsNullOrEmpty(goodIdStrs) ? new string[0] : goodIdStrs.Split('|');
        // The current field value is passed as the fallback.
        JinBi = xml.GetAttributeLong("JinBi", JinBi);
        LingLi = xml.GetAttributeLong("LingLi", LingLi);
        xml.ParseStr("WeaponGoods", ref WeaponGoods);
    }
}
