/*
 * Parses one MoHun config row: its ShuXing attribute becomes a map from attribute ID to value and
 * a map from ID to display name. GetMinAttarById scans all rows for the first level that carries a
 * given attribute.
 */
using System.Collections.Generic;
using System.Globalization;
using AldaRix.Common;
using Mellalia.Xml;

/// <summary>
/// 魔魂：每行一级，ShuXing 为这一级的各属性 "属性ID,数值|属性ID,数值"
/// </summary>
public class MoHunVO : TableVO
{
    /// <summary>
    /// 属性ID → 属性名
    /// </summary>
    public Dictionary<int, string> showShuXing = new Dictionary<int, string>();

    /// <summary>
    /// 属性ID → 数值（没有的属性为 0）
    /// </summary>
    public Dictionary<int, float> shuXingDir = new Dictionary<int, float>();

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        string shuXing = xml.GetAttributeStr("ShuXing");
        if (string.IsNullOrEmpty(shuXing))
        {
            return;
        }

        string[] items = shuXing.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            string[] fields = items[i].Split(',');
            int id;
            float value;
            // Items with fewer than two fields or unparsable numbers are skipped, and a repeated
            // ID keeps its last value. The invariant culture keeps "5.5" readable on any locale.
            // For example, "1,10|2,5.5" gives {1:10, 2:5.5}.
            if (fields.Length >= 2 && int.TryParse(fields[0].Trim(), out id)
                && float.TryParse(fields[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                shuXingDir[id] = value;
                showShuXing[id] = RoleTipVO.GetNameByID(id);
            }
        }
    }

    /// <summary>
    /// 属性 id 第一次出现的一级："等级ID:数值"；没有一级带这个属性时为 "0:0"
    /// </summary>
    public static string GetMinAttarById(int id)
    {
        ListView<MoHunVO> dataList = ConfigVO<MoHunVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            float value;
            // Rows are scanned in list order and a zero or negative value does not count, so a
            // first positive value of 10 on row ID 3 returns "3:10".
            if (dataList[i].shuXingDir.TryGetValue(id, out value) && value > 0)
            {
                return dataList[i].ID + ":" + value.ToString(CultureInfo.InvariantCulture);
            }
        }

        return "0:0";
    }
}
