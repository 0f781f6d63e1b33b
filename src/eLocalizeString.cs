/// <summary>
/// 字符串表的键（TMLocalization.Get 的参数）
/// </summary>
public static class eLocalizeString
{
    /// <summary>
    /// Each value is the same text as its constant's name. Changing a value without changing the
    /// string table breaks that lookup, while renaming a constant alone does not.
    /// </summary>
    public const string STR_ANQUANDITU3050 = "STR_ANQUANDITU3050";
    public const string STR_BEIJIBAIWANJIABU164 = "STR_BEIJIBAIWANJIABU164";
    public const string STR_BEIJIBAIWANJIAYOU162 = "STR_BEIJIBAIWANJIAYOU162";
    public const string STR_DITUSHUOMING1655 = "STR_DITUSHUOMING1655";
    public const string STR_DUI1488 = "STR_DUI1488";
    public const string STR_DUIZHANDITU165 = "STR_DUIZHANDITU165";
    public const string STR_HUOQU908 = "STR_HUOQU908";
    public const string STR_JIARUZHANMENGCAIKE3031 = "STR_JIARUZHANMENGCAIKE3031";
    public const string STR_JINGJIDITU3046 = "STR_JINGJIDITU3046";
    public const string STR_KUAFUFUBENZHONGGAI2471 = "STR_KUAFUFUBENZHONGGAI2471";
    public const string STR_LUYINSHIJIANBIXU3032 = "STR_LUYINSHIJIANBIXU3032";
    public const string STR_MENG1486 = "STR_MENG1486";
    public const string STR_PUTONGDITU3043 = "STR_PUTONGDITU3043";
    public const string STR_SHI1487 = "STR_SHI1487";
    /// <summary>
    /// Unlike the other keys, this one has no numeric suffix, but its value still equals its name.
    /// </summary>
    public const string STR_Tips_ShiYong = "STR_Tips_ShiYong";
    public const string STR_ZAIBENDITUBEIGUAI166 = "STR_ZAIBENDITUBEIGUAI166";
    public const string STR_ZAIBENDITUBUKE3051 = "STR_ZAIBENDITUBUKE3051";
    public const string STR_ZAICITUJIBAIQI161 = "STR_ZAICITUJIBAIQI161";
    public const string STR_ZAICITUJIBAIQI163 = "STR_ZAICITUJIBAIQI163";
    public const string STR_ZUJIANDUIWUHOUCAI3030 = "STR_ZUJIANDUIWUHOUCAI3030";
}
