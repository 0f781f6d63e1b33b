/*
 * Extension helpers that copy attribute values into existing fields. Each one changes the field
 * only when the named attribute exists, so values set before CopyFrom survive missing columns.
 * Integer arrays go through SplitToInts, which other code can also call directly.
 */
using System.Globalization;

namespace Mellalia.Xml
{
    /// <summary>
    /// 配置表读取：CopyFrom 里按列名把值读进字段。
    /// 列不存在或写不成数字时字段保持原值。
    /// </summary>
    public static class XElementExtend
    {
        public static void ParseInt(this XElement xml, string name, ref int field)
        {
            if (xml.HasAttribute(name))
            {
                // The field itself is passed as the default, so unparsable text such as "abc"
                // keeps its old value.
                field = xml.GetAttributeInt(name, field);
            }
        }

        public static void ParseFloat(this XElement xml, string name, ref float field)
        {
            if (xml.HasAttribute(name))
            {
                field = xml.GetAttributeFloat(name, field);
            }
        }

        public static void ParseStr(this XElement xml, string name, ref string field)
        {
            if (xml.HasAttribute(name))
            {
                // An attribute that is present but empty sets the field to the empty string.
                field = xml.GetAttributeStr(name);
            }
        }
    
        /// <summary>
        /// 逗号分隔的整数列，如 "1,2,3"；空列为空数组
        /// </summary>
        public static void ParseIntArray(this XElement xml, string name, ref int[] field)
        {
            if (xml.HasAttribute(name))
            {
                // Unlike the scalar parsers, an unparsable item does not keep the old array; it
                // becomes 0 in the new one.
                field = SplitToInts(xml.GetAttributeStr(name), ',');
            }
        }

        /// <summary>
        /// 逗号分隔的小数列，如 "0.5,1,2"
        /// </summary>
        public static void ParseDoubleArray(this XElement xml, string name, ref double[] field)
        {
            if (!xml.HasAttribute(name))
            {
                return;
            }

            // RemoveEmptyEntries skips blank items, so "0.5,,2" yields two values, not three.
            string[] fields = xml.GetAttributeStr(name).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            field = new double[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                // An item that fails TryParse is left at 0, so "0.5,x" gives {0.5, 0}.
                double.TryParse(fields[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out field[i]);
            }
        }

        /// <summary>
        /// 按 separator 分开的整数；写不成数字的项为 0
        /// </summary>
        public static int[] SplitToInts(string str, char separator)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new int[0];
            }

            // Empty items are dropped and each item is trimmed before parsing, so "1, 2,,x" gives
            // {1, 2, 0}.
            string[] fields = str.Split(new char[] { separator }, System.StringSplitOptions.RemoveEmptyEntries);
            int[] values = new int[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                int.TryParse(fields[i].Trim(), out values[i]);
            }

            return values;
        }
    }
}
