/*
 * Converts between JSON text and plain .NET objects. Decoding hands non-empty text to NGUIJson.
 * Encoding walks the value recursively through SerializeValue, which tests types in a fixed order
 * and writes strings through SerializeString escaping.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// JSON 读写: 对象为 Hashtable, 数组为 ArrayList, 数字为 double. 读由 NGUIJson 做, 读不了时 jsonDecode 返回 null.
/// </summary>
public static class MUJson
{
    public static object jsonDecode(string json)
    {
        // Empty or null text returns null without calling the parser.
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        return NGUIJson.jsonDecode(json);
    }

    public static string jsonEncode(object json)
    {
        StringBuilder builder = new StringBuilder();
        // Returns null instead of partial text when serialization reports failure.
        return SerializeValue(json, builder) ? builder.ToString() : null;
    }

    #region 写

    /// <summary>
    /// The order of the type tests matters. bool and enums are IConvertible too, so bool is handled
    /// first. Enums fail every numeric "is" check and reach their own branch, where they are
    /// written as numbers. Anything unmatched is written as its ToString text in quotes.
    /// </summary>
    private static bool SerializeValue(object value, StringBuilder builder)
    {
        if (null == value)
        {
            builder.Append("null");
        }
        else if (value is string)
        {
            SerializeString((string)value, builder);
        }
        else if (value is char)
        {
            SerializeString(value.ToString(), builder);
        }
        else if (value is bool)
        {
            builder.Append((bool)value ? "true" : "false");
        }
        else if (value is IDictionary)
        {
            IDictionary dict = (IDictionary)value;
            builder.Append('{');
            bool first = true;
            foreach (DictionaryEntry entry in dict)
            {
                if (!first)
                {
                    builder.Append(',');
                }
                // Dictionary keys of any type become quoted strings in invariant culture, so key 5
                // becomes "5".
                SerializeString(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), builder);
                builder.Append(':');
                // A failure anywhere inside a nested value stops the walk, and the false result
                // travels up to jsonEncode.
                if (!SerializeValue(entry.Value, builder))
                {
                    return false;
                }
                first = false;
            }
            builder.Append('}');
        }
        else if (value is IList)
        {
            builder.Append('[');
            bool first = true;
            foreach (object item in (IList)value)
            {
                if (!first)
                {
                    builder.Append(',');
                }
                if (!SerializeValue(item, builder))
                {
                    return false;
                }
                first = false;
            }
            builder.Append(']');
        }
        else if (value is IConvertible && (value is sbyte || value is byte || value is short || value is ushort || value is int
            || value is uint || value is long || value is ulong || value is float || value is double || value is decimal))
        {
            // Invariant culture keeps the decimal point fixed, so 1.5 is written as 1.5 under
            // every system locale.
            builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        else if (value is Enum)
        {
            // An enum value whose underlying number is 2 is written as 2, not by its name.
            builder.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
        else
        {
            SerializeString(value.ToString(), builder);
        }
        return true;
    }

    private static void SerializeString(string s, StringBuilder builder)
    {
        builder.Append('"');
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            switch (c)
            {
                // Quote, backslash and the common control characters get their short JSON escapes.
                case '"': builder.Append("\\\""); break;
                case '\\': builder.Append("\\\\"); break;
                case '\b': builder.Append("\\b"); break;
                case '\f': builder.Append("\\f"); break;
                case '\n': builder.Append("\\n"); break;
                case '\r': builder.Append("\\r"); break;
                case '\t': builder.Append("\\t"); break;
                default:
                    if (c < 32)
                    {
                        builder.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        builder.Append(c);
                    }
                    break;
            }
        }
        builder.Append('"');
    }

    #endregion
}
