// Stand-in for the NGUI NGUIJson helper: a small JSON reader (objects as Hashtable, arrays as
// ArrayList, numbers as double) and the loading of an atlas's sprite list from a TexturePacker file.
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class NGUIJson
{
    /// <summary>
    /// The value the JSON text describes, or null when it is not valid JSON.
    /// </summary>
    public static object jsonDecode(string json)
    {
        if (json == null)
        {
            return null;
        }
        int index = 0;
        bool success = true;
        object value = ParseValue(json, ref index, ref success);
        return success ? value : null;
    }

    /// <summary>
    /// Fills the atlas's sprites from a TexturePacker JSON file ("frames": name → frame rectangle).
    /// </summary>
    public static void LoadSpriteData(UIAtlas atlas, string jsonData)
    {
        if (atlas == null || string.IsNullOrEmpty(jsonData))
        {
            return;
        }
        Hashtable decoded = jsonDecode(jsonData) as Hashtable;
        if (decoded == null)
        {
            Debug.LogWarning("Unable to parse the sprite data of atlas " + atlas.name);
            return;
        }
        Hashtable frames = decoded["frames"] as Hashtable;
        if (frames == null)
        {
            return;
        }
        // Unlike NGUI, which carries the border of each old sprite over to the new sprite of the
        // same name, this stub clears the list first, so any border set earlier is lost on reload.
        atlas.spriteList.Clear();
        foreach (DictionaryEntry item in frames)
        {
            Hashtable table = item.Value as Hashtable;
            if (table == null)
            {
                continue;
            }
            UISpriteData sprite = new UISpriteData();
            string name = item.Key.ToString();
            int dot = name.LastIndexOf('.');
            sprite.name = dot > 0 ? name.Substring(0, dot) : name;
            Hashtable frame = table["frame"] as Hashtable;
            if (frame != null)
            {
                sprite.x = ToInt(frame["x"]);
                sprite.y = ToInt(frame["y"]);
                sprite.width = ToInt(frame["w"]);
                sprite.height = ToInt(frame["h"]);
            }
            // A trimmed sprite keeps the cut-off transparent edges as padding.
            if (table["trimmed"] is bool && (bool)table["trimmed"])
            {
                Hashtable source = table["spriteSourceSize"] as Hashtable;
                Hashtable original = table["sourceSize"] as Hashtable;
                if (source != null && original != null)
                {
                    sprite.paddingLeft = ToInt(source["x"]);
                    sprite.paddingTop = ToInt(source["y"]);
                    sprite.paddingRight = ToInt(original["w"]) - (sprite.paddingLeft + sprite.width);
                    sprite.paddingBottom = ToInt(original["h"]) - (sprite.paddingTop + sprite.height);
                }
            }
            atlas.spriteList.Add(sprite);
        }
        atlas.spriteList.Sort(delegate(UISpriteData a, UISpriteData b) { return string.CompareOrdinal(a.name, b.name); });
    }

    private static int ToInt(object value)
    {
        return value is double ? (int)(double)value : 0;
    }

    private static void SkipWhitespace(string json, ref int index)
    {
        while (index < json.Length && char.IsWhiteSpace(json[index]))
        {
            index++;
        }
    }

    private static object ParseValue(string json, ref int index, ref bool success)
    {
        SkipWhitespace(json, ref index);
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
        if (c == '-' || (c >= '0' && c <= '9'))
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
        while (success)
        {
            SkipWhitespace(json, ref index);
            if (index >= json.Length)
            {
                success = false;
                break;
            }
            if (json[index] == ',')
            {
                index++;
                continue;
            }
            if (json[index] == '}')
            {
                index++;
                return table;
            }
            string name = ParseString(json, ref index, ref success);
            if (!success)
            {
                break;
            }
            SkipWhitespace(json, ref index);
            if (index >= json.Length || json[index] != ':')
            {
                success = false;
                break;
            }
            index++;
            object value = ParseValue(json, ref index, ref success);
            table[name] = value;
        }
        return null;
    }

    private static ArrayList ParseArray(string json, ref int index, ref bool success)
    {
        ArrayList array = new ArrayList();
        index++;
        while (success)
        {
            SkipWhitespace(json, ref index);
            if (index >= json.Length)
            {
                success = false;
                break;
            }
            if (json[index] == ',')
            {
                index++;
                continue;
            }
            if (json[index] == ']')
            {
                index++;
                return array;
            }
            array.Add(ParseValue(json, ref index, ref success));
        }
        return null;
    }

    private static string ParseString(string json, ref int index, ref bool success)
    {
        SkipWhitespace(json, ref index);
        if (index >= json.Length || json[index] != '"')
        {
            success = false;
            return null;
        }
        index++;
        StringBuilder sb = new StringBuilder();
        while (index < json.Length)
        {
            char c = json[index++];
            if (c == '"')
            {
                return sb.ToString();
            }
            if (c != '\\')
            {
                sb.Append(c);
                continue;
            }
            if (index >= json.Length)
            {
                break;
            }
            c = json[index++];
            if (c == 'b')
            {
                sb.Append('\b');
            }
            else if (c == 'f')
            {
                sb.Append('\f');
            }
            else if (c == 'n')
            {
                sb.Append('\n');
            }
            else if (c == 'r')
            {
                sb.Append('\r');
            }
            else if (c == 't')
            {
                sb.Append('\t');
            }
            else if (c == 'u')
            {
                if (index + 4 > json.Length)
                {
                    break;
                }
                sb.Append((char)int.Parse(json.Substring(index, 4), NumberStyles.HexNumber));
                index += 4;
            }
            else
            {
                sb.Append(c);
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
}
