/*
 * Describes one promotion standard that applies to a level range, loaded from XML with Name and
 * Text localized. GetVOByLevel scans every loaded row and collects those whose inclusive Minlevel
 * to MaxLevel range contains the given level.
 */
using Mellalia.Xml;
using AldaRix.Common;

	public class PromoteStandardVO : TableVO
	{
	    public PromoteStandardVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            xml.ParseStr("Name", ref Name);
            // Name and Text are replaced by their localized strings right after parsing, so the
            // raw keys are not kept.
            Name = TMLocalization.Get(Name);
            xml.ParseInt("Minlevel", ref Minlevel);
            xml.ParseInt("MaxLevel", ref MaxLevel);
            xml.ParseStr("Text", ref Text);
            Text = TMLocalization.Get(Text);
            xml.ParseInt("StandardType", ref StandardType);
            xml.ParseInt("StandardParameter", ref StandardParameter);
            // The Link attribute is stored in the lower-case link field.
            xml.ParseInt("Link", ref link);
            xml.ParseStr("Icon", ref Icon);

            xml.ParseInt("OpenType", ref OpenType);
            xml.ParseStr("OpenParameter", ref OpenParameter);
        }

        /// <summary>
        /// Returns a new list, which is empty when no range matches, in dictionary enumeration
        /// order. Overlapping ranges are all included: rows covering 1-10 and 5-20 both match level
        /// 7, and level 21 matches neither.
        /// </summary>
        public static ListView<PromoteStandardVO> GetVOByLevel(int level)
        {
            ListView<PromoteStandardVO> vo = new ListView<PromoteStandardVO>();

             DictionaryView<int,PromoteStandardVO>  DictVO=ConfigVO<PromoteStandardVO> .Instance.GetData();
            
            foreach (var item in DictVO)
            {
                if (item.Value.Minlevel <= level && level <= item.Value.MaxLevel)
                {
                    vo.Add(item.Value);
                }
             }
       
            return vo;
        }

        ///等级名称
        public	string	Name;

        //最低等级
        public	int	Minlevel;

        ///最高等级
        public	int	MaxLevel;

        ///提示 
        public	string	Text;

        ///达成标准类型
        public	int	StandardType;

        ///参数
        public	int	StandardParameter;

        ///点击跳转系统
        public	int	link;

        ///标志
        public	string	Icon;

        ///访问类型
        public	int	OpenType;

        ///打开参数
        public	string	OpenParameter;

	}
