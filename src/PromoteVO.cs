/*
 * Holds one promotion entry loaded from XML with localized Name and Text. It lets callers list
 * every entry that belongs to one promotion type.
 */
using Mellalia.Xml;
using AldaRix.Common;


	public class PromoteVO : TableVO
	{
	    public PromoteVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            // Read as an int; GetVOByTypeId compares it with the type ID a caller passes in.
            xml.ParseInt("PromoteTypeID", ref PromoteTypeID);
            xml.ParseStr("Name", ref Name);
            Name = TMLocalization.Get(Name);
            xml.ParseStr("Icon", ref Icon);
            xml.ParseInt("OpenType", ref OpenType);
            xml.ParseStr("OpenParameter", ref OpenParameter);
            xml.ParseStr("Text", ref Text);
            Text = TMLocalization.Get(Text);
            xml.ParseInt("Link", ref Link);
            // Parsed as an int; no code in this class reads it afterwards.
            xml.ParseInt("Tencent", ref Tencent);
        }

        /// <summary>
        /// Scans all loaded rows on each call and returns a new list of matches in dictionary
        /// enumeration order. The list is empty when the type has no entries.
        /// </summary>
        public static ListView<PromoteVO> GetVOByTypeId(int typeId)
        {
            ListView<PromoteVO> typelist = new ListView<PromoteVO>();

            DictionaryView<int, PromoteVO> DictVO = ConfigVO<PromoteVO>.Instance.GetData();

            foreach (var item in DictVO)
            {
                if(typeId==item.Value.PromoteTypeID)
                {
                    typelist.Add(item.Value); 
                }

            }

            return typelist;
        }

		///项目类型
		public	int	PromoteTypeID;

		///名称
		public	string	Name;

		///图标
		public	string	Icon;

		///访问类型
		public	int	OpenType;

		///打开参数
		public	string	OpenParameter;

		///详细信息
		public	string	Text;

		///跳转到系统
		public	int	Link;

        ///腾讯独有
        public int Tencent;
	}
