/*
 * Holds the layout and content of one announcement entry. CopyFrom fills it from a single XML
 * element's attributes, and PLGonggaoVO creates one of these for each child element it groups.
 */
using Mellalia.Xml;

	public class PLGonggaoItemVO : TableVO
	{
	    public PLGonggaoItemVO()
	    {
            
	    }

        /// <summary>
        /// Each Parse call writes the named attribute into the field by reference. Url is read with
        /// ParseInt like the numeric fields, so the link is stored as an int rather than text.
        /// </summary>
        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            xml.ParseInt("TabID", ref TabID);
            xml.ParseInt("Bold", ref Bold);
            xml.ParseInt("Size", ref Size);
            xml.ParseInt("IncIndent", ref IncIndent);
            xml.ParseInt("LineInterval", ref LineInterval);
            xml.ParseStr("Pic", ref Pic);
            xml.ParseStr("Align", ref Align);
            xml.ParseStr("Color", ref Color);
            xml.ParseStr("Text", ref Text);
            xml.ParseInt("Url", ref Url);
        }

		///选项卡ID
		public	int	TabID;

		///是否加粗
		public	int	Bold;

		///字体大小
		public	int	Size;

		///首行缩进
		public	int	IncIndent;

		///行间距
		public	int	LineInterval;

		///图片
		public	string	Pic;

		///对齐方式
		public	string	Align;

		///颜色
		public	string	Color;

		///文本
		public	string	Text;

		///超链接
		public	int	Url;

	}
