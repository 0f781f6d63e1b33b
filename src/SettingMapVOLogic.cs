/*
 * Static lookups on the SettingMapVO config table by map code. Each method fetches the row with
 * ConfigVO<SettingMapVO>.Instance.GetData. When the row or field is missing, it falls back to an
 * empty string or to the map code as text.
 */
using System;

/// <summary>
/// 按地图编号查地图设置表
/// </summary>
public static class SettingMapVOLogic
{
    /// <summary>
    /// Shared by every call to GetMapMusicFileByCode.
    /// </summary>
    private static Random m_Random = new Random();

    /// <summary>
    /// 地图名，没有这张地图时为空串
    /// </summary>
    public static string GetMapNameByCode(int mapCode)
    {
        SettingMapVO vo = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        // Returns the localized Name set in CopyFrom; only a missing row or a null Name gives the
        // empty string.
        return vo != null && vo.Name != null ? vo.Name : string.Empty;
    }

    /// <summary>
    /// 地图名（换行换成空格，用在一行的提示里），没有这张地图时为地图编号
    /// </summary>
    public static string GetMapNameByCodeEx(int mapCode)
    {
        SettingMapVO vo = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        if (vo == null || string.IsNullOrEmpty(vo.Name))
        {
            return mapCode.ToString();
        }

        // For example, "A\nB" becomes "A B", and a map code of 1001 with no row or an empty Name
        // gives "1001".
        return vo.Name.Replace("\n", " ");
    }

    /// <summary>
    /// 表里的中文原名，没有这张地图时为空串
    /// </summary>
    public static string GetMapNameZhByCode(int mapCode)
    {
        SettingMapVO vo = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        // NameZh is the raw attribute text kept before localization.
        return vo != null && vo.NameZh != null ? vo.NameZh : string.Empty;
    }

    /// <summary>
    /// 小地图图片编号，没有配置时用地图编号
    /// </summary>
    public static string GetMapPicCodeByCode(int mapCode)
    {
        SettingMapVO vo = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        if (vo == null || string.IsNullOrEmpty(vo.PicCode))
        {
            return mapCode.ToString();
        }

        return vo.PicCode;
    }

    /// <summary>
    /// 背景音乐文件；Music 列可写几首（用 | 分开），random 为 true 时随机挑一首，否则用第一首
    /// </summary>
    public static string GetMapMusicFileByCode(int mapCode, bool random = false)
    {
        SettingMapVO vo = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        if (vo == null || string.IsNullOrEmpty(vo.Music))
        {
            return string.Empty;
        }

        string[] musics = vo.Music.Split('|');
        // Next(n) returns 0 to n-1, so every piece can be chosen. For example, "a|b|c" gives "a"
        // when random is false; a Music value without | always gives the whole string.
        return random ? musics[m_Random.Next(musics.Length)] : musics[0];
    }

    /// <summary>
    /// 环境音效文件，没有时为空串
    /// </summary>
    public static string GetEnvironmentMusicByCode(int mapCode)
    {
        SettingMapVO vo = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        return vo != null && vo.EnvironmentMusic != null ? vo.EnvironmentMusic : string.Empty;
    }
}
