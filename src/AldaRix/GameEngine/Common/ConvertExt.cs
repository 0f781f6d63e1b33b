/*
 * String-to-number helpers that return a default instead of throwing. Input is trimmed and parsed
 * with TryParse, and null, empty or unparsable text gives 0, or defVal for floats. The Int32,
 * Int64, Double and IntArray forms are extension methods.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Common
{
    /// <summary>
    /// 不抛异常的字符串转换; also callable as string extensions (s.SafeConvertToInt32()).
    /// </summary>
    public static class ConvertExt
    {
        public static int SafeConvertToInt32(this string str)
        {
            int ret = 0;
            if (!string.IsNullOrEmpty(str) && int.TryParse(str.Trim(), out ret))
            {
                return ret;
            }
            double d = 0;
            // Falls back to parsing as a double and truncates toward zero when the value fits an
            // int: "3.7" gives 3, "-2.5" gives -2, and "1e10" is out of range and gives 0.
            if (!string.IsNullOrEmpty(str) && double.TryParse(str.Trim(), out d) && d >= int.MinValue && d <= int.MaxValue)
            {
                return (int)d;
            }
            return 0;
        }

        public static long SafeConvertToInt64(this string str)
        {
            long ret = 0;
            if (!string.IsNullOrEmpty(str) && long.TryParse(str.Trim(), out ret))
            {
                return ret;
            }
            return 0;
        }

        public static double SafeConvertToDouble(this string str)
        {
            double ret = 0;
            if (!string.IsNullOrEmpty(str) && double.TryParse(str.Trim(), out ret))
            {
                return ret;
            }
            return 0;
        }

        /// <summary>
        /// Not an extension method; defVal is returned only when parsing fails, so "0" still gives
        /// 0 whatever the default.
        /// </summary>
        public static float SafeConvertToFloat(string str, float defVal = 0f)
        {
            float ret = 0f;
            if (!string.IsNullOrEmpty(str) && float.TryParse(str.Trim(), out ret))
            {
                return ret;
            }
            return defVal;
        }

        /// <summary>
        /// 日期时间字符串转为Ticks, 不能解析时为0
        /// </summary>
        public static double SafeConvertToTicks(string str)
        {
            DateTime dt;
            if (!string.IsNullOrEmpty(str) && DateTime.TryParse(str.Trim(), out dt))
            {
                // Returns DateTime ticks as a double; parsing follows the current culture.
                return dt.Ticks;
            }
            return 0;
        }

        /// <summary>
        /// "1,2,3" -> {1, 2, 3}; 空字符串得到空数组
        /// </summary>
        public static int[] String2IntArray(this string str, char separator = ',')
        {
            if (string.IsNullOrEmpty(str))
            {
                return new int[0];
            }
            string[] fields = str.Split(separator);
            List<int> list = new List<int>();
            for (int i = 0; i < fields.Length; i++)
            {
                // Blank fields are skipped and non-numeric ones become 0: "1,,a, 2" gives {1, 0,
                // 2}.
                if (fields[i].Trim().Length > 0)
                {
                    list.Add(SafeConvertToInt32(fields[i]));
                }
            }
            return list.ToArray();
        }
    }
}
