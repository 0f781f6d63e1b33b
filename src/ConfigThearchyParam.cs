/*
 * Same name-to-text lookup as ConfigSystemParam, but for Config/ThearchyParams.xml. The table is
 * read once on the first call and is not reloaded by any code here.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;

/// <summary>
/// 众神参数表 Config/ThearchyParams.xml：每行 Name、Value 两列
/// </summary>
public static class ConfigThearchyParam
{
    private static Dictionary<string, string> m_Params;

    /// <summary>
    /// 参数原文，没有时为空串
    /// </summary>
    public static string GetSystemParamByName(string name)
    {
        if (m_Params == null)
        {
            m_Params = new Dictionary<string, string>();
            XElement xml = XmlManager.GetGameResXml("Config/ThearchyParams.xml");
            if (xml != null)
            {
                List<XElement> rows = xml.Elements();
                for (int i = 0; i < rows.Count; i++)
                {
                    m_Params[rows[i].GetAttributeStr("Name")] = rows[i].GetAttributeStr("Value");
                }
            }
        }

        string value;
        // A missing name gives an empty string, which GetSystemParamIntNumByName then fails to
        // parse and turns into -1. A repeated Name keeps its last row's Value.
        return m_Params.TryGetValue(name, out value) ? value : string.Empty;
    }

    /// <summary>
    /// 整数参数，没有时为 -1
    /// </summary>
    public static int GetSystemParamIntNumByName(string name)
    {
        int value;
        return int.TryParse(GetSystemParamByName(name).Trim(), out value) ? value : -1;
    }
}
