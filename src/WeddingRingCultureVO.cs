/*
 * Configuration row for one step of ring cultivation, identified by its Grade and Heart. It holds
 * the money, goods and ZuanShi costs with their experience conversion rates, the experience
 * needed, ZhanLi, the model, the name and the properties. After parsing, Name is replaced by its
 * localized text. GetDataByHertAndGrade finds a row by grade and heart by scanning the whole list.
 */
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
    public int Grade;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Grade", ref Grade);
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

        // The XML holds a localization key; after CopyFrom, Name holds the display text, not the
        // key.
        Name = TMLocalization.Get(Name);
    }

    public static DictionaryView<int, WeddingRingCultureVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<WeddingRingCultureVO>.Instance.GetData().GetEnumerator();
    }

    /// <summary>
    /// 第 grade 阶第 heart 心的一行，没有时为 null
    /// </summary>
    public static WeddingRingCultureVO GetDataByHertAndGrade(int grade, int heart)
    {
        // Each call scans every row in order and returns the first match, so any later row with
        // the same grade and heart is never returned.
        ListView<WeddingRingCultureVO> dataList = ConfigVO<WeddingRingCultureVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].Grade == grade && dataList[i].Heart == heart)
            {
                return dataList[i];
            }
        }

        // No matching row, for example a grade past the last configured one, gives null; callers
        // must check for it.
        return null;
    }
}
