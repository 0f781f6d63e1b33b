/*
 * Holds one promotion category with a localized PromoteTypeID label and selected and unselected
 * icons. GetPromotetypeList copies every loaded row into a new list.
 */
using Mellalia.Xml;
using AldaRix.Common;

	public class PromoteTypeVO : TableVO
	{
	    public PromoteTypeVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            xml.ParseStr("PromoteTypeID", ref PromoteTypeID);
            // PromoteTypeID is a string in this class and is overwritten with its localized text.
            // PromoteVO reads an attribute of the same name as an int.
            PromoteTypeID = TMLocalization.Get(PromoteTypeID);
            xml.ParseStr("SelectedIcon", ref SelectedIcon);
            xml.ParseStr("NotSelectedIcon", ref NotSelectedIcon);
        }

        /// <summary>
        /// The list is new on each call, but its items are the shared config instances.
        /// </summary>
        public static ListView<PromoteTypeVO> GetPromotetypeList()
        {
            ListView<PromoteTypeVO> typelist = new ListView<PromoteTypeVO>();

            DictionaryView<int, PromoteTypeVO> DictVO = ConfigVO<PromoteTypeVO>.Instance.GetData();

            foreach (var item in DictVO)
            {
                   typelist.Add(item.Value); 
            }

            return typelist;
        }


		///促进类型 
		public	string	PromoteTypeID;

		///选中图标
		public	string	SelectedIcon;

		///没选中图标
		public	string	NotSelectedIcon;

	}
