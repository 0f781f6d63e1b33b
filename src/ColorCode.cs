/// <summary>
/// NGUI 文字的颜色标记: [rrggbb]文字[-]
/// </summary>
public static class ColorCode
{
    public static string EncodingText(string text, string color)
    {
        // A null or empty color returns the text unchanged, with no tags.
        if (string.IsNullOrEmpty(color))
        {
            return text;
        }
        return "[" + color + "]" + text + "[-]";
    }

    /// <summary>
    /// "拥有/需要", 拥有的不够时以 color 显示
    /// </summary>
    public static string EncodingText1(long own, long need, string color)
    {
        string ownStr = own.ToString();
        // With own 3 and need 5, the result is "[ff0000]3[-]/5". With own 5 it is plain "5/5".
        if (own < need)
        {
            ownStr = EncodingText(ownStr, color);
        }
        return ownStr + "/" + need;
    }
}
