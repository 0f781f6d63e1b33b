/*
 * Loads one excellent-attribute row: a float value-to-chance table parsed from
 * OnePropertyChanceDir, and the raw ColorLevels string. GetColorByKey re-splits that string on
 * every call to pick a colour tag for an attribute value.
 */
using System.Collections.Generic;
using System.Globalization;
using Mellalia.Xml;

/// <summary>
/// 卓越属性表：OnePropertyChanceDir 为 "取值,权重|取值,权重"；
/// ColorLevels 为 "下限,颜色|下限,颜色"（从小到大），属性值达到哪一档就用哪一档的颜色
/// </summary>
public class ExcellentPropVO : TableVO
{
    public Dictionary<float, float> OnePropertyChanceDir;
    public int key;
    public string ColorLevels;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("key", ref key);
        xml.ParseStr("ColorLevels", ref ColorLevels);

        OnePropertyChanceDir = new Dictionary<float, float>();
        string str = xml.GetAttributeStr("OnePropertyChanceDir");
        if (!string.IsNullOrEmpty(str))
        {
            string[] items = str.Split('|');
            for (int i = 0; i < items.Length; i++)
            {
                string[] values = items[i].Split(',');
                float value = 0f;
                float chance = 0f;
                // Invariant culture makes "1.5" parse the same on any device locale. A part that
                // fails to parse stays 0, so a bad value becomes key 0 and can overwrite another
                // entry at 0.
                float.TryParse(values[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                if (values.Length >= 2)
                {
                    float.TryParse(values[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out chance);
                }

                OnePropertyChanceDir[value] = chance;
            }
        }
    }

    /// <summary>
    /// 卓越属性 key 取值 value 时的颜色标记（如 "[ff00ff]"），没有配置时为空串
    /// </summary>
    public static string GetColorByKey(int key, double value)
    {
        ExcellentPropVO vo = ConfigVO<ExcellentPropVO>.Instance.GetData(key);
        if (vo == null || string.IsNullOrEmpty(vo.ColorLevels))
        {
            return string.Empty;
        }

        string color = string.Empty;
        string[] levels = vo.ColorLevels.Split('|');
        for (int i = 0; i < levels.Length; i++)
        {
            string[] fields = levels[i].Split(',');
            double min;
            // A malformed tier, with no colour part or an unreadable threshold, is skipped and the
            // scan goes on.
            if (fields.Length < 2 || !double.TryParse(fields[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out min))
            {
                continue;
            }

            // Every tier whose threshold is at or below value overwrites color, so with ascending
            // tiers the highest one reached wins. For "0,aa|10,bb", value 12 gives "[bb]", value 5
            // gives "[aa]", and value -1 gives an empty string.
            if (value >= min)
            {
                color = "[" + fields[1].Trim() + "]";
            }
        }

        return color;
    }
}
