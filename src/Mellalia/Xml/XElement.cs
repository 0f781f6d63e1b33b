/*
 * Wraps a System.Xml.Linq element so configuration code can read attributes as strings and
 * numbers, with a default when a value is missing or malformed. Parse and Load turn text, UTF-8
 * bytes or a file into a root wrapper, and return null for empty input or a missing file.
 * Navigation methods wrap each child in a new instance around the same underlying node, so edits
 * through any wrapper reach the shared tree. The typed getters all go through Attribute, trim the
 * text and fall back to the caller's default when parsing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mellalia.Xml
{
    /// <summary>
    /// 游戏自己的 XML 元素：配置表的一行、一个节点。
    /// 解析交给 System.Xml.Linq，读取时按属性名取字符串、数字。
    /// </summary>
    public class XElement
    {
        /// <summary>
        /// 实际的元素
        /// </summary>
        protected System.Xml.Linq.XElement m_Element;

        public XElement(string name)
        {
            m_Element = new System.Xml.Linq.XElement(name);
        }

        public XElement(System.Xml.Linq.XElement element)
        {
            m_Element = element;
        }

        /// <summary>
        /// 把包装的元素交给子类（XmlNodeData）共用
        /// </summary>
        protected XElement(XElement other)
        {
            // Shares the same underlying node rather than copying it, so changes through either
            // wrapper are seen by both.
            m_Element = other.m_Element;
        }

        #region 解析

        /// <summary>
        /// 从文本解析，返回根元素
        /// </summary>
        public static XElement Parse(string text)
        {
            // Null and empty text both return null instead of throwing, so callers must check the
            // result.
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            // 去掉 UTF-8 BOM
            if (text[0] == '\uFEFF')
            {
                // Only one leading U+FEFF is removed. Any whitespace before it, or a second mark,
                // is left for the parser.
                text = text.Substring(1);
            }

            // Malformed XML throws from System.Xml.Linq.XElement.Parse; the exception is not
            // caught here.
            return new XElement(System.Xml.Linq.XElement.Parse(text));
        }

        /// <summary>
        /// 从 UTF-8 字节解析
        /// </summary>
        public static XElement Parse(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            // The bytes are always decoded as UTF-8. A BOM that GetString keeps as U+FEFF is then
            // stripped by the string overload.
            return Parse(Encoding.UTF8.GetString(bytes));
        }

        /// <summary>
        /// 从文件读取
        /// </summary>
        public static XElement Load(string path)
        {
            // A missing file yields null, but other I/O errors from ReadAllText still throw.
            if (!File.Exists(path))
            {
                return null;
            }

            return Parse(File.ReadAllText(path, Encoding.UTF8));
        }

        #endregion

        #region 节点

        public string Name
        {
            // LocalName drops any namespace, so elements with the same local name read alike.
            get { return m_Element.Name.LocalName; }
        }

        public string Value
        {
            // Value joins all descendant text, not just the element's own text node.
            get { return m_Element.Value; }
            // Setting Value replaces all content, child elements included, with a single text
            // node.
            set { m_Element.Value = value; }
        }

        /// <summary>
        /// 第一个名为 name 的子元素，没有时为 null
        /// </summary>
        public XElement Element(string name)
        {
            System.Xml.Linq.XElement child = m_Element.Element(name);
            // Each call builds a new wrapper, so two calls return different objects around one
            // node.
            return child != null ? new XElement(child) : null;
        }

        /// <summary>
        /// 全部子元素
        /// </summary>
        public List<XElement> Children
        {
            // A fresh list is built on every access, so reading this inside a loop rebuilds it
            // each time.
            get { return Elements(); }
        }

        /// <summary>
        /// 全部子元素
        /// </summary>
        public List<XElement> Elements()
        {
            List<XElement> list = new List<XElement>();
            foreach (System.Xml.Linq.XElement child in m_Element.Elements())
            {
                list.Add(new XElement(child));
            }

            return list;
        }

        /// <summary>
        /// 名为 name 的子元素
        /// </summary>
        public List<XElement> Elements(string name)
        {
            List<XElement> list = new List<XElement>();
            foreach (System.Xml.Linq.XElement child in m_Element.Elements(name))
            {
                list.Add(new XElement(child));
            }

            return list;
        }

        /// <summary>
        /// 名为 name 的子元素
        /// </summary>
        public List<XElement> ElementsList(string name)
        {
            return Elements(name);
        }

        public void AppendChild(XElement child)
        {
            // If the child's node already has a parent, System.Xml.Linq adds a copy. The caller's
            // wrapper then still points at the original node.
            m_Element.Add(child.m_Element);
        }

        public void RemoveChild(XElement child)
        {
            // Only a direct child is detached. A node elsewhere in the tree, or one already
            // detached, is left unchanged.
            if (child.m_Element.Parent == m_Element)
            {
                child.m_Element.Remove();
            }
        }

        public void AppendAttribute(string name, string value)
        {
            // Null is turned into empty text because SetAttributeValue would remove the attribute
            // on null.
            m_Element.SetAttributeValue(name, value ?? string.Empty);
        }

        /// <summary>
        /// 写到文件，成功返回 true
        /// </summary>
        public bool Save(string path)
        {
            try
            {
                // UTF8Encoding(false) writes no BOM, and the false append flag overwrites any
                // existing file.
                using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false)))
                {
                    m_Element.Save(writer);
                }

                return true;
            }
            catch (Exception)
            {
                // Any failure, from a bad path to a write error, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Exposes the underlying node within the assembly so XmlDocument can attach it as its
        /// root.
        /// </summary>
        internal System.Xml.Linq.XElement InnerElement
        {
            get { return m_Element; }
        }

        public override string ToString()
        {
            return m_Element.ToString();
        }

        #endregion

        #region 属性

        public bool HasAttribute(string name)
        {
            return m_Element.Attribute(name) != null;
        }

        /// <summary>
        /// 属性文本，没有这个属性时为 null
        /// </summary>
        public string Attribute(string name)
        {
            System.Xml.Linq.XAttribute attrib = m_Element.Attribute(name);
            return attrib != null ? attrib.Value : null;
        }

        public string GetAttributeStr(string name, string defaultValue = "")
        {
            string str = Attribute(name);
            return str != null ? str : defaultValue;
        }

        public int GetAttributeInt(string name, int defaultValue = 0)
        {
            int value;
            string str = Attribute(name);
            // Integer text is tried first after trimming, so " 12 " gives 12.
            if (str != null && int.TryParse(str.Trim(), out value))
            {
                return value;
            }

            // 配表里偶尔写成小数
            double d;
            if (str != null && double.TryParse(str.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
            {
                // Fallback for decimal text: the cast truncates toward zero, so "3.7" gives 3 and
                // "-3.7" gives -3.
                return (int)d;
            }

            return defaultValue;
        }

        public long GetAttributeLong(string name, long defaultValue = 0)
        {
            long value;
            string str = Attribute(name);
            // There is no decimal fallback here, unlike GetAttributeInt, so "3.5" returns the
            // default.
            if (str != null && long.TryParse(str.Trim(), out value))
            {
                return value;
            }

            return defaultValue;
        }

        public float GetAttributeFloat(string name, float defaultValue = 0)
        {
            float value;
            string str = Attribute(name);
            // Invariant culture makes the dot the decimal separator on every device. Without
            // thousands handling, "1,5" fails and returns the default.
            if (str != null && float.TryParse(str.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            return defaultValue;
        }

        public double GetAttributeDouble(string name, double defaultValue = 0)
        {
            double value;
            string str = Attribute(name);
            if (str != null && double.TryParse(str.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            return defaultValue;
        }

        #endregion
    }
}
