/*
 * Wraps a loaded XML element so table-like data can be read row by row. NodeList wraps each child
 * element once and caches the list. GetChildNode and GetSystemParamStr both search that cached
 * list, so a parameter table is read as rows that carry Name and Value attributes.
 */
using System.Collections.Generic;
using Mellalia.Xml;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// XmlDataManager 读出的一个节点，带着它的子节点列表
    /// </summary>
    public class XmlNodeData : XElement
    {
        /// <summary>
        /// Null until NodeList is first read; after that the same list is always returned, so
        /// children added to the element later do not appear in it.
        /// </summary>
        private List<XmlNodeData> m_NodeList;

        public XmlNodeData(XElement xml) : base(xml)
        {
        }

        /// <summary>
        /// 子节点（表的各行）
        /// </summary>
        public List<XmlNodeData> NodeList
        {
            get
            {
                if (m_NodeList == null)
                {
                    m_NodeList = new List<XmlNodeData>();
                    List<XElement> children = Elements();
                    for (int i = 0; i < children.Count; i++)
                    {
                        m_NodeList.Add(new XmlNodeData(children[i]));
                    }
                }

                return m_NodeList;
            }
        }

        /// <summary>
        /// 整数属性，没有时为 -1
        /// </summary>
        public int GetInt(string name)
        {
            // An attribute that really holds -1 reads the same as a missing one.
            return GetAttributeInt(name, -1);
        }

        /// <summary>
        /// 第一个属性 name 的值为 value 的子节点
        /// </summary>
        public XmlNodeData GetChildNode(string name, string value)
        {
            List<XmlNodeData> nodes = NodeList;
            // Linear scan in document order, and the first match wins: with two rows whose
            // attribute equals value, the earlier one is returned.
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Attribute(name) == value)
                {
                    return nodes[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 参数表（每行 Name、Value 两列）里名为 name 的参数值，没有时为空串
        /// </summary>
        public string GetSystemParamStr(string name)
        {
            XmlNodeData node = GetChildNode("Name", name);
            if (node == null)
            {
                return string.Empty;
            }

            // For a row Name="X" Value="5", GetSystemParamStr("X") gives "5".
            return node.GetAttributeStr("Value");
        }
    }
}
