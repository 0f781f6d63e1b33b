/*
 * Extension helpers that turn bad input into a fallback instead of throwing. They parse strings to
 * int or long, or read a dictionary entry, and return a default value when the input is missing,
 * unparsable or out of range.
 */
using System.Collections.Generic;

/// <summary>
/// 安全的数字转换和字典取值: 不能转换或没有时得到默认值
/// </summary>
public static class LibExt
{
    public static int SafeToInt32(this string str, int defaultValue = 0)
    {
        int ret;
        // Surrounding spaces are trimmed first, so " 42 " gives 42. "4.2", an empty string and
        // "3000000000" (too large for int) all return defaultValue.
        if (!string.IsNullOrEmpty(str) && int.TryParse(str.Trim(), out ret))
        {
            return ret;
        }
        return defaultValue;
    }

    public static long SafeToInt64(this string str, long defaultValue = 0)
    {
        long ret;
        if (!string.IsNullOrEmpty(str) && long.TryParse(str.Trim(), out ret))
        {
            return ret;
        }
        return defaultValue;
    }

    /// <summary>
    /// 字典中 key 的值, 没有这个 key 时为默认值
    /// </summary>
    public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
    {
        TValue value;
        // A null dictionary or a missing key both give default(TValue), for example 0 for int or
        // null for a reference type.
        if (null != dict && dict.TryGetValue(key, out value))
        {
            return value;
        }
        return default(TValue);
    }
}
