using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class WeddingRingCultureVO : TableVO
{
    public string Coordinate;
    public int CostMoney;
    public int Exp;
    public string GoodsCost;
    public float GoodsToExp;
    public int Heart;
    public string Model3D;
    public string Name;
    public string Property;
    public int Size;
    public int ZhanLi;
    public int ZuanShiCost;
    public float ZuanShiToExp;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Coordinate", ref Coordinate);
        xml.ParseInt("CostMoney", ref CostMoney);
        xml.ParseInt("Exp", ref Exp);
        xml.ParseStr("GoodsCost", ref GoodsCost);
        xml.ParseFloat("GoodsToExp", ref GoodsToExp);
        xml.ParseInt("Heart", ref Heart);
        xml.ParseStr("Model3D", ref Model3D);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("Property", ref Property);
        xml.ParseInt("Size", ref Size);
        xml.ParseInt("ZhanLi", ref ZhanLi);
        xml.ParseInt("ZuanShiCost", ref ZuanShiCost);
        xml.ParseFloat("ZuanShiToExp", ref ZuanShiToExp);

        Name = TMLocalization.Get(Name);
    }

    public static DictionaryView<int, WeddingRingCultureVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<WeddingRingCultureVO>.Instance.GetData().GetEnumerator();
    }
}
