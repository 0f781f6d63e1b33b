/*
 * A config row parsed from one Item child of a ZhiGouVO plan. Name and Des are replaced by
 * localized text after parsing, while jiage and ProductID stay raw strings. type is the field that
 * ZhiGouVO.GetZhiGouVOByType filters on.
 */
using Mellalia.Xml;

/// <summary>
/// 直购价格方案里的一项：商品、价格、平台商品号
/// </summary>
public class ZhiGouItemVO : TableVO
{
    public string Name;
    public string Des;
    public string Goods;
    public string jiage;
    public int type;
    public string ProductID;
    public int Value;
    public int StraightBuyID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("Des", ref Des);
        xml.ParseStr("Goods", ref Goods);
        xml.ParseStr("jiage", ref jiage);
        xml.ParseInt("type", ref type);
        xml.ParseStr("ProductID", ref ProductID);
        xml.ParseInt("Value", ref Value);
        xml.ParseInt("StraightBuyID", ref StraightBuyID);

        Name = TMLocalization.Get(Name);
        Des = TMLocalization.Get(Des);
    }
}
