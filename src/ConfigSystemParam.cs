/*
 * Loads Config/SystemParams.xml into a name-to-text dictionary on first access, and loads it again
 * whenever XmlDataManager.isDirty is set. GetSystemParamByName is the single lookup. Every typed
 * getter calls it quietly and then parses the text, returning its own default (-1, 0, null or an
 * empty collection) when the name is missing or cannot be parsed. The getters at the end bind
 * fixed parameter names to these typed readers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;

/// <summary>
/// 系统参数表 Config/SystemParams.xml：每行 Name、Value 两列，
/// Value 按需要读成字符串、整数、小数、数组或字典。表里没有的参数读成空值。
/// </summary>
public static class ConfigSystemParam
{
    private static Dictionary<string, string> m_Params;

    private static Dictionary<string, string> Params
    {
        get
        {
            // A new dictionary replaces the old one whenever none exists yet or isDirty is true at
            // the moment of access.
            if (m_Params == null || XmlDataManager.isDirty)
            {
                m_Params = new Dictionary<string, string>();
                XElement xml = XmlManager.GetGameResXml("Config/SystemParams.xml");
                if (xml != null)
                {
                    List<XElement> rows = xml.Elements();
                    for (int i = 0; i < rows.Count; i++)
                    {
                        // Indexer assignment means a repeated Name keeps the Value of its last
                        // row.
                        m_Params[rows[i].GetAttributeStr("Name")] = rows[i].GetAttributeStr("Value");
                    }
                }
            }

            return m_Params;
        }
    }

    /// <summary>
    /// 参数的原文，没有时为空串；quiet 为 false 时没有的参数记一条错误
    /// </summary>
    public static string GetSystemParamByName(string name, bool quiet = false)
    {
        string value;
        // A null name is treated as missing before it reaches TryGetValue, which throws on a null
        // key.
        if (name != null && Params.TryGetValue(name, out value))
        {
            return value;
        }

        if (!quiet)
        {
            MUDebug.LogError("ConfigSystemParam: no param " + name);
        }

        return string.Empty;
    }

    /// <summary>
    /// 整数参数，没有或不是数字时为 -1
    /// </summary>
    public static int GetSystemParamIntNumByName(string name)
    {
        int value;
        // A missing parameter comes back as an empty string, which fails to parse and gives -1,
        // the same as text like "abc"; a stored value of -1 cannot be told apart from either case.
        if (int.TryParse(GetSystemParamByName(name, true).Trim(), out value))
        {
            return value;
        }

        return -1;
    }

    /// <summary>
    /// 长整数参数，没有或不是数字时为 -1
    /// </summary>
    public static long GetSystemParamIntByName(string name)
    {
        long value;
        if (long.TryParse(GetSystemParamByName(name, true).Trim(), out value))
        {
            return value;
        }

        return -1;
    }

    /// <summary>
    /// 小数参数，没有时为 0
    /// </summary>
    public static float GetSystemParamFloatByName(string name)
    {
        float value;
        // The invariant culture makes "0.5" parse the same on devices whose locale uses a comma as
        // decimal separator; missing or unparsable text gives 0.
        if (float.TryParse(GetSystemParamByName(name, true).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }

        return 0f;
    }

    /// <summary>
    /// 按 separator 分开的各项，没有时为空数组
    /// </summary>
    public static string[] GetStringArray(string name, params char[] separator)
    {
        string str = GetSystemParamByName(name, true);
        if (string.IsNullOrEmpty(str))
        {
            return new string[0];
        }

        // An empty separator list falls back to a comma; Split keeps empty items, so "1,,2" gives
        // three entries with an empty middle one.
        return str.Split(separator == null || separator.Length == 0 ? new char[] { ',' } : separator);
    }

    /// <summary>
    /// 整数数组，没有时为 null
    /// </summary>
    public static int[] GetSystemParamIntArrayByName(string name, char separator = ',')
    {
        string str = GetSystemParamByName(name, true);
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }

        // Only empty text returns null here; how each item becomes an int is left to
        // XElementExtend.SplitToInts.
        return XElementExtend.SplitToInts(str, separator);
    }

    /// <summary>
    /// 小数数组，没有时为 null
    /// </summary>
    public static double[] GetSystemParamDoubleArrayByName(string name)
    {
        string str = GetSystemParamByName(name, true);
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }

        string[] fields = str.Split(',');
        double[] values = new double[fields.Length];
        for (int i = 0; i < fields.Length; i++)
        {
            // TryParse stores 0 in the slot when it fails, so "1.5,x,2" gives [1.5, 0, 2] and the
            // array keeps one slot per field.
            double.TryParse(fields[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
        }

        return values;
    }

    /// <summary>
    /// 整数集合，没有时为空集合
    /// </summary>
    public static HashSet<int> GetSystemParamIntSetByName(string name, char separator = ',')
    {
        HashSet<int> set = new HashSet<int>();
        int[] values = GetSystemParamIntArrayByName(name, separator);
        if (values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                set.Add(values[i]);
            }
        }

        return set;
    }

    /// <summary>
    /// "键,值,值|键,值,值"：每组第一项为键，其余为值
    /// </summary>
    public static Dictionary<int, int[]> GetSystemParamIntDictByName(string name, char groupSeparator, char separator)
    {
        Dictionary<int, int[]> dict = new Dictionary<int, int[]>();
        string str = GetSystemParamByName(name, true);
        if (string.IsNullOrEmpty(str))
        {
            return dict;
        }

        string[] groups = str.Split(groupSeparator);
        for (int i = 0; i < groups.Length; i++)
        {
            // Example with '|' and ',': groups that split to [1, 10, 20] and [2, 30] give {1: [10,
            // 20], 2: [30]}. A group holding only a key maps to an empty array. A later group with
            // the same key replaces the earlier one.
            int[] values = XElementExtend.SplitToInts(groups[i], separator);
            if (values.Length == 0)
            {
                continue;
            }

            int[] rest = new int[values.Length - 1];
            Array.Copy(values, 1, rest, 0, rest.Length);
            dict[values[0]] = rest;
        }

        return dict;
    }

    /// <summary>
    /// "键,值,值|键,值,值"：每组第一项为键，值为整组（含键）
    /// </summary>
    public static Dictionary<int, int[]> GetSystemParamIntDict1ByName(string name, char groupSeparator, char separator)
    {
        Dictionary<int, int[]> dict = new Dictionary<int, int[]>();
        string str = GetSystemParamByName(name, true);
        if (string.IsNullOrEmpty(str))
        {
            return dict;
        }

        string[] groups = str.Split(groupSeparator);
        for (int i = 0; i < groups.Length; i++)
        {
            int[] values = XElementExtend.SplitToInts(groups[i], separator);
            if (values.Length > 0)
            {
                // Same input as GetSystemParamIntDictByName gives {1: [1, 10, 20], 2: [2, 30]}:
                // the key is kept as the first element of its own value.
                dict[values[0]] = values;
            }
        }

        return dict;
    }

    /// <summary>
    /// 按 VIP 等级排列的数值（"0级,1级,2级…"）中当前角色 VIP 等级的一项，没有时为 0
    /// </summary>
    public static int GetSystemParamVipLeveValue(string name)
    {
        int[] values = GetSystemParamIntArrayByName(name);
        if (values == null || Global.Data == null || Global.Data.roleData == null)
        {
            return 0;
        }

        // VIPLevel is used directly as the index, so with "0,5,10" a VIP 2 role gets 10 and a VIP
        // 3 or higher role gets 0.
        int vipLevel = Global.Data.roleData.VIPLevel;
        if (vipLevel < 0 || vipLevel >= values.Length)
        {
            return 0;
        }

        return values[vipLevel];
    }

    private static bool ParamContains(string name, int value)
    {
        int[] values = GetSystemParamIntArrayByName(name);
        if (values == null)
        {
            return false;
        }

        // A missing parameter counts as containing no value, so every check built on it returns
        // false.
        return Array.IndexOf(values, value) >= 0;
    }

    /// <summary>
    /// 牢房地图
    /// </summary>
    public static int GetLaoFangMapCode()
    {
        return GetSystemParamIntNumByName("LaoFangMapCode");
    }

    /// <summary>
    /// 云城阁地图
    /// </summary>
    public static int GetYunChengGeMapCode()
    {
        return GetSystemParamIntNumByName("YunChengGeMapCode");
    }

    /// <summary>
    /// 每天最多扫荡次数
    /// </summary>
    public static int GetMaxShaodangNum()
    {
        return GetSystemParamIntNumByName("MaxShaoDangNum");
    }

    /// <summary>
    /// 洗点花费
    /// </summary>
    public static int GetClearPointCost()
    {
        return GetSystemParamIntNumByName("ClearPointCost");
    }

    /// <summary>
    /// 爬塔第一层、最后一层的副本地图："最小,最大"
    /// </summary>
    public static int[] GetPataIndexRange()
    {
        return GetSystemParamIntArrayByName("PaTaIndexRange");
    }

    /// <summary>
    /// 爬塔第 group 组（从 1 起）："图片序号,最小地图,最大地图"，组之间用 | 分开；没有这组时为 null
    /// </summary>
    public static string[] GetPataIndexRange(int group)
    {
        // Example: "1,100,110|2,111,120" with group 2 gives ["2", "111", "120"]. Group 0 or 3
        // gives null, and the entries are returned as unparsed strings.
        string str = GetSystemParamByName("PaTaFenZu", true);
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }

        string[] groups = str.Split('|');
        if (group < 1 || group > groups.Length)
        {
            return null;
        }

        return groups[group - 1].Split(',');
    }

    /// <summary>
    /// 这个物品使用时总要检查职业
    /// </summary>
    public static bool JugeOccupationGoodsID(int goodsID)
    {
        return ParamContains("JugeOccupationGoodsIDs", goodsID);
    }

    /// <summary>
    /// 这个物品拾取后直接使用（功能道具）
    /// </summary>
    public static bool IsCanUseGoodsByGongnengID(int goodsID)
    {
        return ParamContains("GongNengUseGoodsIDs", goodsID);
    }

    /// <summary>
    /// 缺这个物品时引导去奇珍阁购买
    /// </summary>
    public static bool IsNeedToQiZhenGe(int goodsID)
    {
        return ParamContains("QiZhenGeGoodsIDs", goodsID);
    }
}
