/*
 * Describes a duel map for a level band and answers level-based queries. GetVOByLevel picks the
 * first row whose inclusive MinLevel to MaxLevel range contains the level. GetCDTime and
 * GetMaxTime read InviteCD and MaxTime from that same row.
 */
using Mellalia.Xml;


	public class QieCuoVO : TableVO
	{
	    public QieCuoVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            xml.ParseInt("MapCode", ref MapCode);
            xml.ParseInt("MinLevel", ref MinLevel);
            xml.ParseInt("MaxLevel", ref MaxLevel);
            // BirthPoint stays a raw string; nothing here parses it.
            xml.ParseStr("BirthPoint", ref BirthPoint);
            xml.ParseInt("InviteCD", ref InviteCD);
            xml.ParseInt("LevelGap", ref LevelGap);
            xml.ParseInt("MaxTime", ref MaxTime);
        }

		///地图ID
		public	int	MapCode;

		///最小等级
		public	int	MinLevel;

		///最大等级
		public	int	MaxLevel;

		///出生点
		public	string	BirthPoint;

		///邀请CD
		public	int	InviteCD;

		///等级差
		public	int	LevelGap;

		///最长比武时间
		public	int	MaxTime;

        /// <summary>
        /// 根据等级选择地图信息
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static QieCuoVO GetVOByLevel(int level)
        {
            QieCuoVO retVO = null;
            var info=ConfigVO<QieCuoVO>.Instance.GetData();
            // A null data store makes the method return null instead of throwing.
            if (info != null)
            {
                var enumerator = info.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    QieCuoVO qcVO=enumerator.Current.Value;
                    // When ranges overlap, the first row in enumeration order wins. For example,
                    // rows covering 1-50 and 40-100 both contain 45, and only the earlier one is
                    // returned.
                    if (qcVO.MinLevel<=level && qcVO.MaxLevel>=level)
                    {
                        retVO = qcVO;
                        break;
                    }
                }
            }

            return retVO;
        }

        /// <summary>
        /// 获取CD时间
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static int GetCDTime(int level)
        {
            int result = 0;

            // Falls back to 0 when no range covers the level, so a caller cannot tell this case
            // from a configured cooldown of 0.
            QieCuoVO qcVO = GetVOByLevel(level);
            if (qcVO != null)
            {
                result = qcVO.InviteCD;
            }

            return result;
        }

        public static int GetMaxTime(int level)
        {
            int result = 0;

            // Uses the same lookup as GetCDTime, with the same fallback to 0.
            QieCuoVO qcVO = GetVOByLevel(level);
            if (qcVO != null)
            {
                result = qcVO.MaxTime;
            }

            return result;
        }
	}
