/*
 * Loads one equipment drop row by turning five chance-table attributes into value-to-weight
 * dictionaries, all through the same ParseDir helper. A missing or empty attribute gives an empty
 * dictionary, never null.
 */
using System.Collections.Generic;
using Mellalia.Xml;

/// <summary>
/// 装备掉落表：每列是 "取值,权重|取值,权重" 的几率表，读成 取值 → 权重
/// </summary>
public class EquipeDropVO : TableVO
{
    /// <summary>
    /// 卓越属性条数
    /// </summary>
    public Dictionary<int, int> ExcellenceNumDir;
    /// <summary>
    /// 是否已鉴定
    /// </summary>
    public Dictionary<int, int> IsIdentifiedDir;
    /// <summary>
    /// 卓越属性种类
    /// </summary>
    public Dictionary<int, int> PropertyTypeChanceDir;
    /// <summary>
    /// 宝石孔数
    /// </summary>
    public Dictionary<int, int> TrenchNumDir;
    /// <summary>
    /// 宝石孔类型
    /// </summary>
    public Dictionary<int, int> TrenchTypeDir;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        ExcellenceNumDir = ParseDir(xml.GetAttributeStr("ExcellenceNumDir"));
        IsIdentifiedDir = ParseDir(xml.GetAttributeStr("IsIdentifiedDir"));
        PropertyTypeChanceDir = ParseDir(xml.GetAttributeStr("PropertyTypeChanceDir"));
        TrenchNumDir = ParseDir(xml.GetAttributeStr("TrenchNumDir"));
        TrenchTypeDir = ParseDir(xml.GetAttributeStr("TrenchTypeDir"));
    }

    private static Dictionary<int, int> ParseDir(string str)
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();
        if (string.IsNullOrEmpty(str))
        {
            return dict;
        }

        // For "1,50|2,30" the result is {1:50, 2:30}. An entry with a single number, such as "3",
        // maps 3 to weight 0.
        string[] items = str.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            int[] values = XElementExtend.SplitToInts(items[i], ',');
            if (values.Length >= 1)
            {
                // A value listed twice keeps the weight from its last entry, because the indexer
                // overwrites.
                dict[values[0]] = values.Length >= 2 ? values[1] : 0;
            }
        }

        return dict;
    }
}
