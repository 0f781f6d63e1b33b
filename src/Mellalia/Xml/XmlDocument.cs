/*
 * Builds an XML file in memory from an optional declaration and one root element, and writes both
 * out in Save. The Create methods only construct objects. Nothing belongs to the document until it
 * is passed to AppendChild, and the first element appended becomes the root.
 */
using System;
using System.IO;
using System.Text;

namespace Mellalia.Xml
{
    /// <summary>
    /// 在本地生成并保存一个 XML 文件：文件头加一个根元素
    /// </summary>
    public class XmlDocument
    {
        private XmlDeclaration m_Declaration;
        private XElement m_Root;

        public XmlDeclaration CreateXmlDeclaration(string version, string encoding, string standalone)
        {
            return new XmlDeclaration(version, encoding, standalone);
        }

        public XElement CreateElement(string name)
        {
            return new XElement(name);
        }

        public void AppendChild(XmlDeclaration declaration)
        {
            m_Declaration = declaration;
        }

        /// <summary>
        /// 文档只有一个根元素，先加的为根
        /// </summary>
        public void AppendChild(XElement element)
        {
            // Later elements are ignored without notice. Children have to be added under the root
            // through XElement.AppendChild.
            if (m_Root == null)
            {
                m_Root = element;
            }
        }

        /// <summary>
        /// 写到文件，成功返回 true
        /// </summary>
        public bool Save(string path)
        {
            try
            {
                System.Xml.Linq.XDocument doc = new System.Xml.Linq.XDocument();
                if (m_Declaration != null)
                {
                    doc.Declaration = new System.Xml.Linq.XDeclaration(m_Declaration.Version, m_Declaration.Encoding,
                        string.IsNullOrEmpty(m_Declaration.Standalone) ? null : m_Declaration.Standalone);
                }

                if (m_Root != null)
                {
                    // The root's underlying node is attached to a new XDocument on every call.
                    doc.Add(m_Root.InnerElement);
                }

                using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false)))
                {
                    // Any exception from building or writing is caught below and turned into
                    // false.
                    doc.Save(writer);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
