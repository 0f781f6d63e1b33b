using System;
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// JSON 读写: 对象为 Hashtable, 数组为 ArrayList, 数字为 double. 读不了时 jsonDecode 返回 null.
/// </summary>
public static class MUJson
{
    public static object jsonDecode(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        int index = 0;
        bool success = true;
        object value = ParseValue(json, ref index, ref success);
        if (success)
        {
            SkipWhite(json, ref index);
            success = index == json.Length;
        }
        return success ? value : null;
    }

    public static string jsonEncode(object json)
    {
        StringBuilder builder = new StringBuilder();
        return SerializeValue(json, builder) ? builder.ToString() : null;
    }

    #region 读

    private static void SkipWhite(string json, ref int index)
    {
        while (index < json.Length && char.IsWhiteSpace(json[index]))
        {
            index++;
        }
    }

    private static object ParseValue(string json, ref int index, ref bool success)
    {
        SkipWhite(json, ref index);
        if (index >= json.Length)
        {
            success = false;
            return null;
        }
        char c = json[index];
        if (c == '{')
        {
            return ParseObject(json, ref index, ref success);
        }
        if (c == '[')
        {
            return ParseArray(json, ref index, ref success);
        }
        if (c == '"')
        {
            return ParseString(json, ref index, ref success);
        }
        if (c == '-' || char.IsDigit(c))
        {
            return ParseNumber(json, ref index, ref success);
        }
        if (string.CompareOrdinal(json, index, "true", 0, 4) == 0)
        {
            index += 4;
            return true;
        }
        if (string.CompareOrdinal(json, index, "false", 0, 5) == 0)
        {
            index += 5;
            return false;
        }
        if (string.CompareOrdinal(json, index, "null", 0, 4) == 0)
        {
            index += 4;
            return null;
        }
        success = false;
        return null;
    }

    private static Hashtable ParseObject(string json, ref int index, ref bool success)
    {
        Hashtable table = new Hashtable();
        index++;
        SkipWhite(json, ref index);
        if (index < json.Length && json[index] == '}')
        {
            index++;
            return table;
        }
        while (success)
        {
            SkipWhite(json, ref index);
            if (index >= json.Length || json[index] != '"')
            {
                success = false;
                break;
            }
            string name = ParseString(json, ref index, ref success);
            SkipWhite(json, ref index);
            if (!success || index >= json.Length || json[index] != ':')
            {
                success = false;
                break;
            }
            index++;
            object value = ParseValue(json, ref index, ref success);
            if (!success)
            {
                break;
            }
            table[name] = value;
            SkipWhite(json, ref index);
            if (index < json.Length && json[index] == ',')
            {
                index++;
                continue;
            }
            if (index < json.Length && json[index] == '}')
            {
                index++;
                return table;
            }
            success = false;
        }
        return null;
    }

    private static ArrayList ParseArray(string json, ref int index, ref bool success)
    {
        ArrayList array = new ArrayList();
        index++;
        SkipWhite(json, ref index);
        if (index < json.Length && json[index] == ']')
        {
            index++;
            return array;
        }
        while (success)
        {
            object value = ParseValue(json, ref index, ref success);
            if (!success)
            {
                break;
            }
            array.Add(value);
            SkipWhite(json, ref index);
            if (index < json.Length && json[index] == ',')
            {
                index++;
                continue;
            }
            if (index < json.Length && json[index] == ']')
            {
                index++;
                return array;
            }
            success = false;
        }
        return null;
    }

    private static string ParseString(string json, ref int index, ref bool success)
    {
        StringBuilder s = new StringBuilder();
        index++;
        while (index < json.Length)
        {
            char c = json[index++];
            if (c == '"')
            {
                return s.ToString();
            }
            if (c != '\\')
            {
                s.Append(c);
                continue;
            }
            if (index >= json.Length)
            {
                break;
            }
            c = json[index++];
            switch (c)
            {
                case 'b': s.Append('\b'); break;
                case 'f': s.Append('\f'); break;
                case 'n': s.Append('\n'); break;
                case 'r': s.Append('\r'); break;
                case 't': s.Append('\t'); break;
                case 'u':
                    if (index + 4 > json.Length)
                    {
                        success = false;
                        return null;
                    }
                    uint code;
                    if (!uint.TryParse(json.Substring(index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                    {
                        success = false;
                        return null;
                    }
                    s.Append((char)code);
                    index += 4;
                    break;
                default: s.Append(c); break;
            }
        }
        success = false;
        return null;
    }

    private static object ParseNumber(string json, ref int index, ref bool success)
    {
        int start = index;
        while (index < json.Length && "0123456789+-.eE".IndexOf(json[index]) >= 0)
        {
            index++;
        }
        double number;
        if (!double.TryParse(json.Substring(start, index - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            success = false;
            return null;
        }
        return number;
    }

    #endregion

    #region 写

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
                SerializeString(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), builder);
                builder.Append(':');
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
            builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        else if (value is Enum)
        {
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
