/*
 * Holds one dungeon's entry settings, keyed by the FuBenID attribute, and finds a row by that ID.
 */
using System.Collections.Generic;
using Mellalia.Xml;


	public class QiYuFuBenVO : TableVO
	{
	    public QiYuFuBenVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            // FuBenID is stored in the inherited ID. The separate FuBenID field is never assigned
            // here, so it keeps its default value.
            xml.ParseInt("FuBenID", ref ID);
            xml.ParseInt("TabID", ref TabID);
            xml.ParseInt("FuBenUse", ref FuBenUse);
            xml.ParseInt("NeedGoods", ref NeedGoods);
            xml.ParseInt("EnterNumber", ref EnterNumber);
            xml.ParseInt("LeaderEnterNumber", ref LeaderEnterNumber);
            xml.ParseInt("BossId", ref BossId);
            xml.ParseInt("Scale", ref Scale);
            xml.ParseStr("Test", ref Test);
            // Test is replaced by its localized text.
            this.Test = TMLocalization.Get(this.Test);
        }

        //根据副本ID获取副本配置
        public static QiYuFuBenVO GetQiYuFuBenVO(int id)
        {
            // Scans every row and stops at the first whose ID equals id, rather than using a keyed
            // lookup. Returns null when no row matches.
            QiYuFuBenVO qiyuFubenVo = null;
            var enumerator = ConfigVO<QiYuFuBenVO>.Instance.GetData().GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, QiYuFuBenVO> current = enumerator.Current;
                if (current.Value.ID == id)
                {
                    qiyuFubenVo = enumerator.Current.Value;
                    break;
                }
            }
            
            return qiyuFubenVo;
        }
        ///选项卡ID
        public	int	TabID;

		///副本ID
		public	int	FuBenID;

		///副本使用
		public	int	FuBenUse;

		///需要道具
		public	int	NeedGoods;

		///进入次数
		public	int	EnterNumber;

		///队长进入组队副本的次数
		public	int	LeaderEnterNumber;

		///对应的Boss
		public	int	BossId;

        ///大小
        public	int	Scale;

		///测试
		public	string	Test;

       
	}
