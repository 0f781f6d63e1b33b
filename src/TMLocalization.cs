/*
 * Translates string keys with a per-language table read from the game resource directory. Get
 * loads the table lazily, and it reloads when nothing is loaded yet or when XmlManager.GameResRoot
 * has changed. LoadFromRes reads Localization.txt through LoadCSV and also fills LocalGoodsIdDic.
 * LoadCSV splits the text row by row with ReadCSVLine, keeps the first two columns and passes the
 * same bytes to NGUI's Localization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AldaRix.GameEngine.Logic;

/// <summary>
/// 多语言字符串表：键 → 当前语言的文字。表是 Language/语言/Localization.txt，
/// 每行 "键,文字"（含逗号、换行的文字用双引号括起，双引号写两个）。
/// 表里没有的键原样返回。
/// </summary>
public static class TMLocalization
{
    /// <summary>
    /// 各语言字符串表所在的目录（资源目录下）
    /// </summary>
    public const string LANGUAGE_TXT_PATH = "Language";

    /// <summary>
    /// 当前语言：zh、en、th、ru、ina …
    /// </summary>
    public static string CurLanguage = "zh";

    /// <summary>
    /// 有本地化图标的物品 ID（Language/语言/LocalGoodsId.txt，每行一个）
    /// </summary>
    public static Dictionary<string, bool> LocalGoodsIdDic = new Dictionary<string, bool>();

    /// <summary>
    /// Translations for m_LoadedLanguage. When a key repeats, the later row wins.
    /// </summary>
    private static Dictionary<string, string> m_Strings = new Dictionary<string, string>();

    /// <summary>
    /// 已载入的语言，null 为还没载入
    /// </summary>
    private static string m_LoadedLanguage;

    /// <summary>
    /// 载入时的资源目录，目录换了就重新载入
    /// </summary>
    private static string m_LoadedRoot;

    public static string Get(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return key;
        }

        // Changing CurLanguage alone does not trigger a reload here. The new language is used once
        // LoadCSV is called with it, or once the resource root changes.
        if (m_LoadedLanguage == null || m_LoadedRoot != XmlManager.GameResRoot)
        {
            LoadFromRes(CurLanguage);
        }

        string value;
        if (m_Strings.TryGetValue(key, out value))
        {
            return value;
        }

        return key;
    }

    /// <summary>
    /// 从资源目录载入一种语言的字符串表
    /// </summary>
    private static void LoadFromRes(string languageCode)
    {
        // 文件不存在时也记为已载入，不再反复去找
        m_LoadedLanguage = languageCode;
        // The root is recorded before any read, so a missing file still counts as loaded. Get then
        // returns every key unchanged instead of retrying.
        m_LoadedRoot = XmlManager.GameResRoot;
        m_Strings.Clear();

        string path = XmlManager.GetFullPath(LANGUAGE_TXT_PATH + "/" + languageCode + "/Localization.txt");
        if (path != null)
        {
            LoadCSV(File.ReadAllBytes(path), languageCode, false);
        }

        // IDs are trimmed, blank lines are skipped and duplicates collapse into one entry. The
        // dictionary is cleared even when the file is absent.
        LocalGoodsIdDic.Clear();
        string goodsPath = XmlManager.GetFullPath(LANGUAGE_TXT_PATH + "/" + languageCode + "/LocalGoodsId.txt");
        if (goodsPath != null)
        {
            string[] lines = File.ReadAllLines(goodsPath, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                string id = lines[i].Trim();
                if (id.Length > 0)
                {
                    LocalGoodsIdDic[id] = true;
                }
            }
        }
    }

    /// <summary>
    /// 载入 CSV 字符串表。onlyIfNotLoaded 为 false 时总是重新载入（切换语言时）
    /// </summary>
    public static void LoadCSV(byte[] bytes, string languageCode, bool onlyIfNotLoaded)
    {
        // The table is skipped only when the same language is already loaded and non-empty. An
        // empty table is always reloaded.
        if (onlyIfNotLoaded && m_LoadedLanguage == languageCode && m_Strings.Count > 0)
        {
            return;
        }

        m_Strings.Clear();
        m_LoadedLanguage = languageCode;
        m_LoadedRoot = XmlManager.GameResRoot;

        string text = Encoding.UTF8.GetString(bytes);
        // A leading byte-order mark is stripped. Otherwise the first key would start with U+FEFF
        // and never match a lookup.
        if (text.Length > 0 && text[0] == '\uFEFF')
        {
            text = text.Substring(1);
        }

        List<string> fields = new List<string>();
        int pos = 0;
        // Each ReadCSVLine call consumes at least one character, so this loop always ends.
        while (pos < text.Length)
        {
            pos = ReadCSVLine(text, pos, fields);
            // Rows are skipped when they have fewer than two fields, an empty key or the header
            // key KEY. Columns after the second are ignored.
            if (fields.Count < 2 || fields[0].Length == 0 || fields[0] == "KEY")
            {
                continue;
            }

            m_Strings[fields[0]] = fields[1];
        }
        // NGUI 的本地化随之载入 (DalbeNo.GetStringByLocalization 看它)
        Localization.LoadCSV(bytes);
    }

    /// <summary>
    /// 读一行 CSV 到 fields，返回下一行的开始位置
    /// </summary>
    private static int ReadCSVLine(string text, int pos, List<string> fields)
    {
        // Works as a small state machine. Inside quotes, commas and newlines are text, and ""
        // becomes one quote. For example, A,"x,""y""" yields the fields A and x,"y".
        fields.Clear();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        while (pos < text.Length)
        {
            char c = text[pos++];
            if (quoted)
            {
                if (c == '"')
                {
                    if (pos < text.Length && text[pos] == '"')
                    {
                        field.Append('"');
                        pos++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    field.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                fields.Add(field.ToString());
                field.Length = 0;
            }
            else if (c == '\r')
            {
            }
            else if (c == '\n')
            {
                // Only an unquoted newline ends the row. An unquoted '\r' is dropped, so CRLF
                // files read the same as LF files.
                break;
            }
            else
            {
                field.Append(c);
            }
        }

        // The final field is always added, so a row at the end of the text with no newline is
        // kept. A blank line gives one empty field, which LoadCSV skips.
        fields.Add(field.ToString());
        return pos;
    }
}
