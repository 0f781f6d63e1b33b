/*
 * Caches parsed XML config files by lower-cased path, so each file is loaded from disk and wrapped
 * in an XmlNodeData only once.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;

/// <summary>
/// 按文件读取的配置数据（XmlNodeData），读一次后缓存
/// </summary>
public static class XmlDataManager
{
    /// <summary>
    /// 配置重新加载时为 true，各表先清掉旧数据再读
    /// </summary>
    public static bool isDirty = false;

    private static Dictionary<string, XmlNodeData> m_Datas = new Dictionary<string, XmlNodeData>();

    /// <summary>
    /// 资源目录下 path 的根节点，文件不存在时为 null
    /// </summary>
    public static XmlNodeData GetXmlData(string path)
    {
        XmlNodeData data = null;
        // Lower-casing makes paths that differ only in case share one cache entry.
        string key = path.ToLower();
        if (m_Datas.TryGetValue(key, out data))
        {
            return data;
        }

        XElement xml = XmlManager.LoadXml(path);
        // A failed load is not cached, so the next call for that path tries the file again.
        if (xml == null)
        {
            return null;
        }

        data = new XmlNodeData(xml);
        m_Datas[key] = data;
        return data;
    }
}
