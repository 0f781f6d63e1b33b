/*
 * Static helpers that mimic ActionScript string, array and date calls. Each returns a neutral
 * value instead of throwing on null or out-of-range input: '\0', an empty list, -1, or the default
 * date text.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 仿 ActionScript 的字符串、数组方法
/// </summary>
public static class AS3Ext
{
    /// <summary>
    /// 第index个字符, 越界时为'\0'
    /// </summary>
    public static char charAt(string s, int index)
    {
        if (null == s || index < 0 || index >= s.Length)
        {
            return '\0';
        }
        return s[index];
    }

    /// <summary>
    /// 从start起删去deleteCount个元素, 再在start处插入items; 返回删去的元素
    /// </summary>
    public static List<T> splice<T>(List<T> list, int start, int deleteCount, params T[] items)
    {
        List<T> removed = new List<T>();
        if (null == list)
        {
            return removed;
        }
        if (start < 0)
        {
            // A negative start counts back from the end. With 5 elements, start -2 becomes 3, and
            // start -9 clamps to 0.
            start = Math.Max(0, list.Count + start);
        }
        start = Math.Min(start, list.Count);
        // Deletion is limited to what remains after start. On 5 elements, start 3 with deleteCount
        // 10 removes 2, and a negative count removes nothing.
        deleteCount = Math.Max(0, Math.Min(deleteCount, list.Count - start));
        removed.AddRange(list.GetRange(start, deleteCount));
        list.RemoveRange(start, deleteCount);
        if (null != items && items.Length > 0)
        {
            list.InsertRange(start, items);
        }
        return removed;
    }

    /// <summary>
    /// value在数组中的位置, 没有时为-1
    /// </summary>
    public static int IndexOf<T>(T[] array, T value)
    {
        if (null == array)
        {
            return -1;
        }
        return Array.IndexOf(array, value);
    }

    /// <summary>
    /// 按格式显示时间 (格式不对时用默认格式)
    /// </summary>
    public static string toString(DateTime time, string format)
    {
        if (string.IsNullOrEmpty(format))
        {
            return time.ToString();
        }
        try
        {
            return time.ToString(format);
        }
        catch (FormatException)
        {
            return time.ToString();
        }
    }
}
