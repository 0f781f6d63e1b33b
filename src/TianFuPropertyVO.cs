/*
 * Holds one row of the talent property table, read from XML. The Property column gives the gain
 * for a single point, and GetPropertyDirByLevel scales every entry by the number of points
 * invested.
 */
using System.Collections.Generic;
using Mellalia.Xml;

public class TianFuPropertyVO : TableVO
{
    public int EffectType;
    public string Property;

    /// <summary>
    /// Base fields are parsed first, then this table's two columns.
    /// </summary>
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Property", ref Property);
        xml.ParseInt("EffectType", ref EffectType);
    }

    public static TianFuPropertyVO GetTianFuProper(int id)
    {
        return ConfigVO<TianFuPropertyVO>.Instance.GetData(id);
    }

    /// <summary>
    /// 投入 level 点后的属性：Property 列为每点的属性 "字段,数值|字段,数值"，乘以点数；没有属性时为 null
    /// </summary>
    public Dictionary<string, float> GetPropertyDirByLevel(int level)
    {
        // A null parse result is passed through as null, so callers must check for it.
        Dictionary<string, float> dict = ShiPinManager.ParseProperty(Property);
        if (dict == null)
        {
            return null;
        }

        Dictionary<string, float> result = new Dictionary<string, float>();
        foreach (KeyValuePair<string, float> item in dict)
        {
            // Each per-point value is multiplied by the points. For example, 5 per point at level
            // 3 gives 15, and level 0 gives 0 for every key. The parsed dictionary itself is not
            // changed.
            result[item.Key] = item.Value * level;
        }

        return result;
    }
}
