/*
 * Table row read from XML: JinBiShuXing, ZuanShiShuXing and NeedGoods stay raw strings, while
 * NeedJinBi and NeedZuanShi are parsed as ints.
 */
using Mellalia.Xml;

public class JingLianShuXingVO : TableVO
{
    public string JinBiShuXing;
    public string NeedGoods;
    public int NeedJinBi;
    public int NeedZuanShi;
    public string ZuanShiShuXing;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("JinBiShuXing", ref JinBiShuXing);
        xml.ParseStr("NeedGoods", ref NeedGoods);
        xml.ParseInt("NeedJinBi", ref NeedJinBi);
        xml.ParseInt("NeedZuanShi", ref NeedZuanShi);
        xml.ParseStr("ZuanShiShuXing", ref ZuanShiShuXing);
    }

    public static JingLianShuXingVO GetJingLianShuXingVO(int id)
    {
        // Looks the row up by id in the loaded table.
        return ConfigVO<JingLianShuXingVO>.Instance.GetData(id);
    }
}
