/*
 * Loads XML resource files relative to GameResRoot and resolves a path ignoring case when the
 * exact path is missing. Parsed roots are cached in two dictionaries keyed by lower-cased relative
 * path. One holds long-lived tables, and the other holds per-map settings that ClearPartXml
 * empties. Lookup helpers search an element tree depth-first by name and attribute value, and the
 * attribute readers turn a null element into an empty string or -1. Changing GameResRoot empties
 * both caches, because the keys are relative and would otherwise serve files from the old root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mellalia.Xml;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 游戏资源里的 XML 文件：按路径读取并缓存，按名字、属性查找节点，读属性值。
    /// 所有文件都在 GameResRoot 目录下（启动时设置）。
    /// </summary>
    public static class XmlManager
    {
        /// <summary>
        /// Default root, a path relative to the process working directory, used until GameResRoot
        /// is assigned.
        /// </summary>
        private static string m_GameResRoot = "Res";

        /// <summary>
        /// 游戏资源根目录，Config/…、MapSettings/…、Language/… 都在它下面；换目录时丢掉已读的文件
        /// </summary>
        public static string GameResRoot
        {
            get { return m_GameResRoot; }
            set
            {
                // Assigning the same root keeps both caches.
                if (m_GameResRoot != value)
                {
                    m_GameResRoot = value;
                    m_GameResXmls.Clear();
                    m_PartXmls.Clear();
                }
            }
        }

        /// <summary>
        /// 整个游戏过程中常驻的表
        /// </summary>
        private static Dictionary<string, XElement> m_GameResXmls = new Dictionary<string, XElement>();

        /// <summary>
        /// 跟当前地图相关的表，切换场景时清掉
        /// </summary>
        private static Dictionary<string, XElement> m_PartXmls = new Dictionary<string, XElement>();

        #region 文件

        /// <summary>
        /// 资源目录下的完整路径；文件名大小写不一致时也能找到（资源包里的名字不分大小写）
        /// </summary>
        public static string GetFullPath(string path)
        {
            // Backslashes become '/' and leading slashes are trimmed, so Path.Combine cannot treat
            // the argument as rooted and discard GameResRoot. A null path throws here.
            string fullPath = Path.Combine(GameResRoot, path.Replace('\\', '/').TrimStart('/'));
            if (File.Exists(fullPath))
            {
                return fullPath;
            }

            // 逐级按不分大小写查找
            string current = GameResRoot;
            // Fallback walk: each segment is matched against the current directory's entries
            // ignoring case. For example, "config/ITEMS.xml" can resolve to Config/Items.xml.
            string[] parts = path.Replace('\\', '/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                // A segment that resolved to a file but is followed by more segments ends the walk
                // here with null.
                if (!Directory.Exists(current))
                {
                    return null;
                }

                string found = null;
                string[] entries = Directory.GetFileSystemEntries(current);
                for (int j = 0; j < entries.Length; j++)
                {
                    // If several entries differ only in case, the first one in
                    // GetFileSystemEntries order is taken.
                    if (string.Equals(Path.GetFileName(entries[j]), parts[i], StringComparison.OrdinalIgnoreCase))
                    {
                        found = entries[j];
                        break;
                    }
                }

                if (found == null)
                {
                    return null;
                }

                current = found;
            }

            // The last segment must be a file; matching a directory yields null.
            return File.Exists(current) ? current : null;
        }

        /// <summary>
        /// 读取资源目录下的一个 XML 文件，文件不存在时为 null
        /// </summary>
        public static XElement LoadXml(string path)
        {
            string fullPath = GetFullPath(path);
            if (fullPath == null)
            {
                return null;
            }

            try
            {
                // Parse and read failures are logged with the relative path and turned into null.
                return XElement.Load(fullPath);
            }
            catch (Exception ex)
            {
                MUDebug.LogError("XmlManager: " + path + " " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 游戏配置表（GameRes 包里的），读一次后缓存
        /// </summary>
        public static XElement GetGameResXml(string path)
        {
            XElement xml = null;
            // The lower-cased key lets paths that differ only in case share one cached root.
            string key = path.ToLower();
            if (m_GameResXmls.TryGetValue(key, out xml))
            {
                return xml;
            }

            xml = LoadXml(path);
            // Null results are not cached, so a missing file is looked up on disk again on every
            // call.
            if (xml != null)
            {
                m_GameResXmls[key] = xml;
            }

            return xml;
        }

        /// <summary>
        /// 单独下载的配置（不在 GameRes 包中），与 GameRes 同一个目录
        /// </summary>
        public static XElement GetIsolateResXml(string path)
        {
            // Uses the same cache and lookup, so a path requested through both methods is loaded
            // only once.
            return GetGameResXml(path);
        }

        /// <summary>
        /// 地图的配置文件：MapSettings/地图编号/fileName（Monsters.xml、npcs.xml、teleports.xml …）
        /// </summary>
        public static XElement GetGameMapSettingsXml(int mapCode, string fileName)
        {
            // Example: mapCode 1 with "npcs.xml" gives "MapSettings/1/npcs.xml", cached under
            // "mapsettings/1/npcs.xml" in the per-map dictionary.
            string path = string.Format("MapSettings/{0}/{1}", mapCode, fileName);
            XElement xml = null;
            string key = path.ToLower();
            if (m_PartXmls.TryGetValue(key, out xml))
            {
                return xml;
            }

            xml = LoadXml(path);
            if (xml != null)
            {
                m_PartXmls[key] = xml;
            }

            return xml;
        }

        /// <summary>
        /// 清掉地图相关的缓存（切换场景时）
        /// </summary>
        public static void ClearPartXml()
        {
            // Only per-map entries are dropped; the long-lived tables stay cached.
            m_PartXmls.Clear();
        }

        #endregion

        #region 节点

        /// <summary>
        /// 自身或后代里第一个名为 name 的元素
        /// </summary>
        public static XElement GetXElement(XElement xml, string name)
        {
            if (xml == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            // The search is pre-order: the element itself is tested before its children, so an
            // ancestor match wins over a descendant one.
            if (xml.Name == name)
            {
                return xml;
            }

            List<XElement> children = xml.Elements();
            for (int i = 0; i < children.Count; i++)
            {
                XElement found = GetXElement(children[i], name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// 自身或后代里第一个名为 name、属性 attribute 的值为 value 的元素
        /// </summary>
        public static XElement GetXElement(XElement xml, string name, string attribute, string value)
        {
            if (xml == null)
            {
                return null;
            }

            // Both the element name and the attribute value must match; the same pre-order search
            // returns the first such element.
            if (xml.Name == name && xml.Attribute(attribute) == value)
            {
                return xml;
            }

            List<XElement> children = xml.Elements();
            for (int i = 0; i < children.Count; i++)
            {
                XElement found = GetXElement(children[i], name, attribute, value);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// "*" 为全部子元素；其他为后代里所有名为 name 的元素
        /// </summary>
        public static List<XElement> GetXElementList(XElement xml, string name)
        {
            if (xml == null)
            {
                return null;
            }

            // "*" returns only direct children, not deeper descendants.
            if (name == "*")
            {
                return xml.Elements();
            }

            // The starting element itself is never included, even when its name matches.
            List<XElement> list = new List<XElement>();
            AddXElements(xml, name, list);
            return list;
        }

        private static void AddXElements(XElement xml, string name, List<XElement> list)
        {
            List<XElement> children = xml.Elements();
            for (int i = 0; i < children.Count; i++)
            {
                // A matching element is added but not searched further, so same-named elements
                // nested inside it are not collected. For example, for a>b>b only the outer b is
                // returned.
                if (children[i].Name == name)
                {
                    list.Add(children[i]);
                }
                else
                {
                    AddXElements(children[i], name, list);
                }
            }
        }

        #endregion

        #region 属性

        public static string GetXElementAttributeStr(XElement xml, string attribute)
        {
            if (xml == null)
            {
                // A null element gives an empty string, which GetXElementAttributeIntArray treats
                // as no value.
                return string.Empty;
            }

            return xml.GetAttributeStr(attribute);
        }

        public static int GetXElementAttributeInt(XElement xml, string attribute)
        {
            if (xml == null)
            {
                // -1 stands for a null element, and the same -1 is passed as the default to
                // GetAttributeInt.
                return -1;
            }

            return xml.GetAttributeInt(attribute, -1);
        }

        public static long GetXElementAttributeLong(XElement xml, string attribute)
        {
            if (xml == null)
            {
                // As with the int reader, -1 covers a null element and is passed on as the
                // default.
                return -1;
            }

            return xml.GetAttributeLong(attribute, -1);
        }

        public static double GetXElementAttributeDouble(XElement xml, string attribute)
        {
            if (xml == null)
            {
                return -1;
            }

            return xml.GetAttributeDouble(attribute, -1);
        }

        /// <summary>
        /// 逗号分隔的整数，如 "12,34"
        /// </summary>
        public static int[] GetXElementAttributeIntArray(XElement xml, string attribute)
        {
            string str = GetXElementAttributeStr(xml, attribute);
            if (string.IsNullOrEmpty(str))
            {
                // A missing or empty attribute gives null rather than an empty array.
                return null;
            }

            string[] fields = str.Split(',');
            int[] values = new int[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                // Each field is trimmed, and one that fails to parse stays 0: "12, x,34" gives
                // {12, 0, 34}, and "1,,2" gives {1, 0, 2}.
                int.TryParse(fields[i].Trim(), out values[i]);
            }

            return values;
        }

        #endregion
    }
}
