using UnityEngine;

public class FontSizeMgr
{

    /// <summary>
    /// 进入地图时地图名的字号
    /// </summary>
    public static int MapNameFontSize = 36;

    /// <summary>
    /// 屏幕中央系统提示的字号 (大 / 小)
    /// </summary>
    public static int SystemHintTextBigFontSize = 26;
    public static int SystemHintTextSmallFontSize = 20;
}
