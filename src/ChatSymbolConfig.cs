/*
 * A lazily built singleton that loads every ChatBiaoQingVO with a non-empty Name once.
 * FormatToHtml then scans text left to right and replaces each matched name with that entry's
 * GetHtmlStr output.
 */
using System.Collections.Generic;
using System.Text;
using AldaRix.Common;

/// <summary>
/// 聊天表情：把文字里的表情名（ChatBiaoQingVO.Name）换成聊天富文本的图片标记
/// </summary>
public class ChatSymbolConfig
{
    private static ChatSymbolConfig s_Singleton;

    /// <summary>
    /// 表情，按名字从长到短（长名字先换，免得被它开头的短名字截掉）
    /// </summary>
    private List<ChatBiaoQingVO> m_Symbols;

    public static ChatSymbolConfig Singleton
    {
        get
        {
            if (s_Singleton == null)
            {
                s_Singleton = new ChatSymbolConfig();
            }

            return s_Singleton;
        }
    }

    private ChatSymbolConfig()
    {
        m_Symbols = new List<ChatBiaoQingVO>();
        ListView<ChatBiaoQingVO> dataList = ConfigVO<ChatBiaoQingVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (!string.IsNullOrEmpty(dataList[i].Name))
            {
                m_Symbols.Add(dataList[i]);
            }
        }

        // Sorting by descending length makes the first match in FormatToHtml the longest one. With
        // the names ":)" and ":", the text "a:)" yields "a" plus the ":)" markup, not the ":"
        // markup followed by a stray ")".
        m_Symbols.Sort((a, b) => b.Name.Length - a.Name.Length);
    }

    /// <summary>
    /// 文字里的表情名换成图片标记，其他文字不变
    /// </summary>
    public string FormatToHtml(string text)
    {
        if (string.IsNullOrEmpty(text) || m_Symbols.Count == 0)
        {
            return text;
        }

        StringBuilder sb = new StringBuilder();
        int pos = 0;
        while (pos < text.Length)
        {
            ChatBiaoQingVO found = null;
            for (int i = 0; i < m_Symbols.Count; i++)
            {
                string name = m_Symbols[i].Name;
                // CompareOrdinal compares at most name.Length characters from pos and returns 0
                // only when the whole name is present there. A remainder near the end of the text
                // that is shorter than the name never matches.
                if (string.CompareOrdinal(text, pos, name, 0, name.Length) == 0)
                {
                    found = m_Symbols[i];
                    break;
                }
            }

            if (found != null)
            {
                sb.Append(found.GetHtmlStr());
                // After a match the scan skips past the whole name, so characters inside a
                // replaced name are never matched again.
                pos += found.Name.Length;
            }
            else
            {
                sb.Append(text[pos]);
                pos++;
            }
        }

        return sb.ToString();
    }
}
