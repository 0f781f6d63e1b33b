/*
 * Parses a pet config row from XML into float arrays and a property dictionary, all through
 * ParseFloats, and provides lookups by goods ID, including a 1-based scale slot that falls back to
 * 0.
 */
using System.Collections.Generic;
using System.Globalization;
using Mellalia.Xml;

/// <summary>
/// 精灵表（按精灵物品 ID）。BasecProperty 为基础属性 "属性名,数值,数值|…"；
/// UiPos 为界面上模型的位置 "x,y"；Scale 为几种场合的模型缩放 "场合1,场合2,…"
/// </summary>
public class PetVO : TableVO
{
    /// <summary>
    /// Keyed by the trimmed property name; if a name appears twice in the text, the last values
    /// win.
    /// </summary>
    public Dictionary<string, List<float>> BasecPropertyDir = new Dictionary<string, List<float>>();
    public int BasicStar;
    public float[] UiPos;
    public float[] Scale;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("BasicStar", ref BasicStar);
        UiPos = ParseFloats(xml.GetAttributeStr("UiPos"));
        Scale = ParseFloats(xml.GetAttributeStr("Scale"));

        string property = xml.GetAttributeStr("BasecProperty");
        if (!string.IsNullOrEmpty(property))
        {
            string[] items = property.Split('|');
            for (int i = 0; i < items.Length; i++)
            {
                string[] fields = items[i].Split(',');
                // Entries that lack a name plus at least one value are skipped.
                if (fields.Length < 2)
                {
                    continue;
                }

                // Drops the name and rejoins the rest, so "atk,10,20" becomes "10,20" and then the
                // list [10, 20].
                string[] values = new string[fields.Length - 1];
                System.Array.Copy(fields, 1, values, 0, values.Length);
                BasecPropertyDir[fields[0].Trim()] = new List<float>(ParseFloats(string.Join(",", values)));
            }
        }
    }

    private static float[] ParseFloats(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }

        string[] fields = str.Split(',');
        float[] values = new float[fields.Length];
        for (int i = 0; i < fields.Length; i++)
        {
            // A field that fails to parse stays 0 and the row still loads; the invariant culture
            // keeps '.' as the decimal point on every device.
            float.TryParse(fields[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
        }

        return values;
    }

    public static PetVO GetVOByID(int goodsID)
    {
        return ConfigVO<PetVO>.Instance.GetData(goodsID);
    }

    /// <summary>
    /// 精灵在场合 type（从 1 起，2 为展示）的模型缩放，没有配置时为 0
    /// </summary>
    public static float GetScaleByType(int goodsID, int type)
    {
        PetVO vo = GetVOByID(goodsID);
        // For example, Scale "1,0.8" gives 0.8 for type 2, while type 3 or type 0 returns 0.
        if (vo == null || vo.Scale == null || type < 1 || type > vo.Scale.Length)
        {
            return 0f;
        }

        return vo.Scale[type - 1];
    }
}
