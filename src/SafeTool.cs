/*
 * Keeps a static store of log fields grouped by an int type, where GetEvents makes each type's
 * dictionary on first use, so every method works on an unseen type without setup. Callers fill
 * fields with set, add, max, min and null calls, read one back with GetIntEvent, turn a type into
 * a query-style string with ToString(type), and wipe everything with ClearLogEvent. Reading an
 * unseen type also creates its empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 安全日志: 按日志类型记下战斗等过程中的数值(键为"类型|名字"), 结束时整理成字符串发给服务器
/// </summary>
public static class SafeTool
{
    public enum SafeEvents
    {
        START_ROUND = 1,
        END_ROUND = 2,
    }

    /// <summary>
    /// Outer key is the log type and inner key the field name; values are any object, and null
    /// stays as a field with no value.
    /// </summary>
    private static Dictionary<int, Dictionary<string, object>> s_Events = new Dictionary<int, Dictionary<string, object>>();

    private static Dictionary<string, object> GetEvents(int type)
    {
        Dictionary<string, object> events = null;
        if (!s_Events.TryGetValue(type, out events))
        {
            events = new Dictionary<string, object>();
            s_Events[type] = events;
        }
        return events;
    }

    public static void SetEvent(int type, string key, object value)
    {
        GetEvents(type)[key] = value;
    }

    /// <summary>
    /// 累加数值
    /// </summary>
    public static void AddEvent(int type, string key, long value)
    {
        Dictionary<string, object> events = GetEvents(type);
        object old = null;
        long sum = value;
        // A stored null counts as zero, so after SetFieldNameNull the next add starts from value;
        // for example, old 5 plus value 3 stores 8. A string of digits stored with SetEvent is
        // converted too, while a non-numeric one makes Convert.ToInt64 throw.
        if (events.TryGetValue(key, out old) && null != old)
        {
            sum += Convert.ToInt64(old);
        }
        events[key] = sum;
    }

    public static int GetIntEvent(int type, string key)
    {
        object value = null;
        if (GetEvents(type).TryGetValue(key, out value) && null != value)
        {
            // A missing or null field gives 0, while a stored value outside int range makes
            // Convert.ToInt32 throw OverflowException.
            return Convert.ToInt32(value);
        }
        return 0;
    }

    /// <summary>
    /// 记录较大的值
    /// </summary>
    public static void SetMaxVal(int type, string key, long value)
    {
        Dictionary<string, object> events = GetEvents(type);
        object old = null;
        // An absent or null old value is always replaced, so the first call stores value; for
        // example, old 7 with value 9 stores 9, and with value 4 it keeps 7.
        if (!events.TryGetValue(key, out old) || null == old || Convert.ToInt64(old) < value)
        {
            events[key] = value;
        }
    }

    /// <summary>
    /// 记录较小的值
    /// </summary>
    public static void SetMinVal(int type, string key, long value)
    {
        Dictionary<string, object> events = GetEvents(type);
        object old = null;
        // Mirror of SetMaxVal: for example, old 7 with value 4 stores 4, with value 9 it keeps 7,
        // and an absent or null old value is replaced.
        if (!events.TryGetValue(key, out old) || null == old || Convert.ToInt64(old) > value)
        {
            events[key] = value;
        }
    }

    /// <summary>
    /// 字段留空(发送时为空值)
    /// </summary>
    public static void SetFieldNameNull(int type, string key)
    {
        GetEvents(type)[key] = null;
    }

    public static void ClearLogEvent()
    {
        // Drops every type at once, so the next call on any type starts from an empty dictionary.
        s_Events.Clear();
    }

    /// <summary>
    /// 某类日志的全部字段: "类型|名字=值", 以'&'分隔
    /// </summary>
    public static string ToString(int type)
    {
        StringBuilder sb = new StringBuilder();
        // A null value gives the key and '=' with nothing after it, so fields a=1 and b=null give
        // a=1&b=. Nothing is escaped, so an '&' or '=' inside a key or value passes through as it
        // is.
        foreach (KeyValuePair<string, object> kv in GetEvents(type))
        {
            if (sb.Length > 0)
            {
                sb.Append('&');
            }
            sb.Append(kv.Key).Append('=');
            if (null != kv.Value)
            {
                sb.Append(kv.Value.ToString());
            }
        }
        return sb.ToString();
    }
}
