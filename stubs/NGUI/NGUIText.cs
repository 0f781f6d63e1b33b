// Stand-in for the NGUI NGUIText helpers: colour parsing, stripping of the [..] markup and the
// printed size of a label's text (no font exists: a wide character is fontSize pixels across, any
// other half of that; lines wrap at the label's width unless it resizes freely).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }

    private static int HexToDecimal(char ch)
    {
        if (ch >= '0' && ch <= '9')
        {
            return ch - '0';
        }
        if (ch >= 'a' && ch <= 'f')
        {
            return ch - 'a' + 10;
        }
        if (ch >= 'A' && ch <= 'F')
        {
            return ch - 'A' + 10;
        }
        return 0xF;
    }

    private static bool IsHex(char ch)
    {
        return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
    }

    /// <summary>
    /// "RRGGBB" at offset as a colour.
    /// </summary>
    public static Color ParseColor(string text, int offset = 0)
    {
        return ParseColor24(text, offset);
    }

    public static Color ParseColor24(string text, int offset)
    {
        if (text == null || text.Length < offset + 6)
        {
            return Color.white;
        }
        int r = (HexToDecimal(text[offset]) << 4) | HexToDecimal(text[offset + 1]);
        int g = (HexToDecimal(text[offset + 2]) << 4) | HexToDecimal(text[offset + 3]);
        int b = (HexToDecimal(text[offset + 4]) << 4) | HexToDecimal(text[offset + 5]);
        float f = 1f / 255f;
        return new Color(f * r, f * g, f * b);
    }

    public static Color ParseColor32(string text, int offset)
    {
        if (text == null || text.Length < offset + 8)
        {
            return ParseColor24(text, offset);
        }
        Color c = ParseColor24(text, offset);
        int a = (HexToDecimal(text[offset + 6]) << 4) | HexToDecimal(text[offset + 7]);
        c.a = a / 255f;
        return c;
    }

    private static readonly string[] s_Tags = new string[]
    {
        "[-]", "[b]", "[/b]", "[i]", "[/i]", "[u]", "[/u]", "[s]", "[/s]", "[c]", "[/c]",
        "[sub]", "[/sub]", "[sup]", "[/sup]", "[/url]",
    };

    /// <summary>
    /// Length of the markup tag starting at index, 0 when there is none.
    /// </summary>
    private static int ParseSymbol(string text, int index)
    {
        if (text[index] != '[')
        {
            return 0;
        }
        for (int i = 0; i < s_Tags.Length; i++)
        {
            string tag = s_Tags[i];
            if (string.CompareOrdinal(text, index, tag, 0, tag.Length) == 0)
            {
                return tag.Length;
            }
        }
        if (string.CompareOrdinal(text, index, "[url=", 0, 5) == 0)
        {
            int end = text.IndexOf(']', index);
            return end > 0 ? end - index + 1 : 0;
        }
        int rest = text.Length - index;
        if (rest >= 8 && text[index + 7] == ']' && AllHex(text, index + 1, 6))
        {
            return 8;
        }
        if (rest >= 10 && text[index + 9] == ']' && AllHex(text, index + 1, 8))
        {
            return 10;
        }
        if (rest >= 4 && text[index + 3] == ']' && AllHex(text, index + 1, 2))
        {
            return 4;
        }
        return 0;
    }

    private static bool AllHex(string text, int start, int count)
    {
        for (int i = start; i < start + count; i++)
        {
            if (!IsHex(text[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The text without its colour and style markup.
    /// </summary>
    internal static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0)
        {
            return text;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int len = ParseSymbol(text, i);
            if (len > 0)
            {
                i += len;
                continue;
            }
            sb.Append(text[i]);
            i++;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Pixels a character advances at the given font size.
    /// </summary>
    internal static float GetGlyphWidth(char ch, int fontSize)
    {
        if (ch >= 0x2E80 || (ch >= 0x1100 && ch <= 0x11FF))
        {
            return fontSize;
        }
        return Mathf.Ceil(fontSize * 0.5f);
    }

    /// <summary>
    /// The text broken into printed lines: at new lines and, when wrapWidth is above zero, where a
    /// line would grow wider than it.
    /// </summary>
    internal static List<string> WrapLines(string text, int fontSize, int spacingX, float wrapWidth)
    {
        List<string> lines = new List<string>();
        string plain = StripSymbols(text == null ? "" : text.Replace("\\n", "\n"));
        StringBuilder line = new StringBuilder();
        float x = 0f;
        for (int i = 0; i < plain.Length; i++)
        {
            char ch = plain[i];
            if (ch == '\r')
            {
                continue;
            }
            if (ch == '\n')
            {
                lines.Add(line.ToString());
                line.Length = 0;
                x = 0f;
                continue;
            }
            float w = GetGlyphWidth(ch, fontSize) + spacingX;
            if (wrapWidth > 0f && line.Length > 0 && x + w - spacingX > wrapWidth)
            {
                lines.Add(line.ToString());
                line.Length = 0;
                x = 0f;
            }
            line.Append(ch);
            x += w;
        }
        lines.Add(line.ToString());
        return lines;
    }

    internal static float GetLineWidth(string line, int fontSize, int spacingX)
    {
        float x = 0f;
        for (int i = 0; i < line.Length; i++)
        {
            x += GetGlyphWidth(line[i], fontSize) + spacingX;
        }
        return line.Length > 0 ? x - spacingX : 0f;
    }

    /// <summary>
    /// Width and height the text prints at with the label's font size, spacing, width and line limit.
    /// </summary>
    public static Vector2 CalculatePrintedSize(UILabel label, string text)
    {
        if (label == null || string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }
        float wrapWidth = label.overflowMethod == UILabel.Overflow.ResizeFreely ? 0f : label.width;
        List<string> lines = WrapLines(text, label.fontSize, label.spacingX, wrapWidth);
        if (label.maxLineCount > 0 && lines.Count > label.maxLineCount)
        {
            lines.RemoveRange(label.maxLineCount, lines.Count - label.maxLineCount);
        }
        float x = 0f;
        for (int i = 0; i < lines.Count; i++)
        {
            float w = GetLineWidth(lines[i], label.fontSize, label.spacingX);
            if (w > x)
            {
                x = w;
            }
        }
        float y = lines.Count * label.fontSize + (lines.Count - 1) * label.spacingY;
        return new Vector2(x, y);
    }
}
