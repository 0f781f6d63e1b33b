/*
 * One lazily created, shared StringBuilder. Callers Clear it, chain Append calls, then read the
 * text with ParseString. Because every caller shares the one buffer, any use that starts between
 * another caller's Clear and ParseString mixes its text into theirs.
 */
using System.Text;

/// <summary>
/// 共用的字符串拼接器: Instance 只有一个, 用前 Clear, 用 ParseString 取结果
/// </summary>
public class StringBuilderTool
{
    private static StringBuilderTool s_Instance;

    private StringBuilder m_Builder = new StringBuilder();

    public static StringBuilderTool Instance
    {
        get
        {
            if (null == s_Instance)
            {
                s_Instance = new StringBuilderTool();
            }
            return s_Instance;
        }
    }

    public StringBuilderTool Append(string value)
    {
        m_Builder.Append(value);
        return this;
    }

    public void Clear()
    {
        // Setting Length to zero empties the buffer but keeps its capacity.
        m_Builder.Length = 0;
    }

    public string ParseString()
    {
        return m_Builder.ToString();
    }
}
