/*
 * A config row for one class change step, read from XML, with static lookups over the whole loaded
 * table. GetZhuanZhiVO scans the table for an (occupation, step) pair. The other helpers build on
 * it and give 0, an empty string or null when the row is missing. GetExtProp turns a row's ExtProp
 * text into pairs of display name and display value.
 */
using System.Collections.Generic;
using System.Globalization;
using AldaRix.Common;
using Mellalia.Xml;

/// <summary>
/// 转职表：每行是职业 Occupation 的第 ZhuanZhiLv 次转职（没转过职为 0，没有这一行）；MaxLevel 为做这一转要的等级
/// （转前能升到的等级），
/// ExtProp 为转职加的属性 "字段,数值|字段,数值"
/// </summary>
public class ZhuanZhiVO : TableVO
{
    public int Occupation;
    public int ZhuanZhiLv;
    public string Name;
    public int MaxLevel;
    public string ExtProp;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Occupation", ref Occupation);
        xml.ParseInt("ZhuanZhiLv", ref ZhuanZhiLv);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("MaxLevel", ref MaxLevel);
        xml.ParseStr("ExtProp", ref ExtProp);

        // Name is read as a localization key and replaced here, so after CopyFrom every getter
        // returns display text.
        Name = TMLocalization.Get(Name);
    }

    /// <summary>
    /// 职业 occupation 第 zhuanZhiLv 转的一行，没有时为 null
    /// </summary>
    public static ZhuanZhiVO GetZhuanZhiVO(int occupation, int zhuanZhiLv)
    {
        ListView<ZhuanZhiVO> dataList = ConfigVO<ZhuanZhiVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // This is a linear scan where the first match wins. If the table has two rows for the
            // same pair, the later ones are never returned.
            if (dataList[i].Occupation == occupation && dataList[i].ZhuanZhiLv == zhuanZhiLv)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 职业 occupation 最多能转几次
    /// </summary>
    public static int GetMaxZhuanZhiLv(int occupation)
    {
        // Starting from 0 means an occupation with no rows gives 0, the same value as a role that
        // has not changed class. Every row is checked, so rows need not be sorted or grouped.
        int max = 0;
        ListView<ZhuanZhiVO> dataList = ConfigVO<ZhuanZhiVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].Occupation == occupation && dataList[i].ZhuanZhiLv > max)
            {
                max = dataList[i].ZhuanZhiLv;
            }
        }

        return max;
    }

    /// <summary>
    /// 职业 occupation 做第 zhuanZhiLv 转要的等级，没有这一转时为 0
    /// </summary>
    public static int GetMaxLvByZhuanZhiLv(int occupation, int zhuanZhiLv)
    {
        ZhuanZhiVO vo = GetZhuanZhiVO(occupation, zhuanZhiLv);
        return vo != null ? vo.MaxLevel : 0;
    }

    /// <summary>
    /// 职业 occupation 第 zhuanZhiLv 转的名称，没有这一转时为空串
    /// </summary>
    public static string GetZhuanZhiName(int occupation, int zhuanZhiLv)
    {
        ZhuanZhiVO vo = GetZhuanZhiVO(occupation, zhuanZhiLv);
        return vo != null && vo.Name != null ? vo.Name : string.Empty;
    }

    /// <summary>
    /// 转职加的属性：属性名 → 显示的数值（比例型为百分比）；vo 为 null 时为 null
    /// </summary>
    public static Dictionary<string, string> GetExtProp(ZhuanZhiVO vo)
    {
        if (vo == null)
        {
            return null;
        }

        Dictionary<string, string> dict = new Dictionary<string, string>();
        // A null or empty ExtProp gives an empty dictionary rather than null, so callers get null
        // only for a null row.
        if (string.IsNullOrEmpty(vo.ExtProp))
        {
            return dict;
        }

        string[] items = vo.ExtProp.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            string[] fields = items[i].Split(',');
            float value;
            // Items without a comma, or with a value that does not parse, are skipped silently.
            // The invariant culture makes a decimal point parse on any device locale.
            if (fields.Length < 2 || !float.TryParse(fields[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                continue;
            }

            RoleTipVO tip = RoleTipVO.GetVoByZiDuan(fields[0].Trim());
            string name = tip != null ? tip.Name : fields[0].Trim();
            // Integer fields are cast, which truncates, so 12.7 shows as "12". Other values are
            // scaled by 100: 0.05 gives "5%" and 0.125 gives "12.5%". If a name repeats, the last
            // item's value is kept.
            dict[name] = RoleTipVO.IsInt(tip) ? ((int)value).ToString() : (value * 100).ToString("0.##") + "%";
        }

        return dict;
    }
}
