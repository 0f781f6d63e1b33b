/*
 * String helpers: placeholder substitution as an extension method, trimming that tolerates null,
 * and case-insensitive comparison.
 */
using System;
using System.Text;

namespace Server.Tools
{
    public static class StringUtil
    {
        /// <summary>
        /// 用参数依次替换字符串中的 {0}、{1} ……；没有对应参数的占位符原样保留
        /// </summary>
        public static string substitute(this string str, params object[] rest)
        {
            if (null == str)
            {
                return "";
            }

            // With no arguments, the text comes back unchanged, braces included.
            if (null == rest || rest.Length <= 0)
            {
                return str;
            }

            StringBuilder sb = new StringBuilder(str);
            for (int i = 0; i < rest.Length; i++)
            {
                // A null argument becomes an empty string. For example, "{0} got
                // {1}".substitute("x", 3) gives "x got 3".
                sb.Replace("{" + i + "}", null == rest[i] ? "" : rest[i].ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// 去掉首尾的空白字符；空串返回 ""
        /// </summary>
        public static string trim(string str)
        {
            if (null == str)
            {
                return "";
            }

            // A null input gives "" rather than null.
            return str.Trim();
        }

        public static bool isEqualIgnoreCase(string str1, string str2)
        {
            // Ordinal comparison ignoring case, so two nulls are equal and null never equals a
            // non-null string.
            return string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
