/*
 * Holds one item quality with a localized name, an analyse flag and two float coefficients, and
 * offers lookups over all loaded qualities.
 */
using Mellalia.Xml;
using AldaRix.Common;


	public class QualityEffectVO : TableVO
	{
	    public QualityEffectVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            xml.ParseStr("Name", ref Name);
            Name = TMLocalization.Get(Name);
            xml.ParseInt("Analyse", ref Analyse);
            xml.ParseFloat("ShuXingXiShu", ref ShuXingXiShu);
            xml.ParseFloat("RongLianXiShu", ref RongLianXiShu);
        }

        /// <summary>
        /// A negative ID returns false before any lookup. Otherwise the quality is read by key and
        /// counts as analysable only when Analyse is exactly 1.
        /// </summary>
        public static bool CanAnaylyse(int qualityId)
        {
            if (qualityId < 0)
            {
                return false;
            }

            var dict = ConfigVO<QualityEffectVO>.Instance.GetData();
            var quality = dict[qualityId];
            return quality == null ? false : quality.Analyse == 1 ? true : false;
        }

        /// <summary>
        /// Copies every loaded row into a new list in dictionary enumeration order.
        /// </summary>
        public static ListView<QualityEffectVO> GetAllData()
        {
            ListView<QualityEffectVO> qualityEffectVoList = new ListView<QualityEffectVO>();
            var dict = ConfigVO<QualityEffectVO>.Instance.GetData();
            var iter = dict.GetEnumerator();
            while (iter.MoveNext())
            {
                var ve = iter.Current;
                qualityEffectVoList.Add(ve.Value);
            }

            return qualityEffectVoList;
        }

        /// <summary>
        /// Scans for a matching ID instead of indexing. When nothing matches it returns a fresh
        /// QualityEffectVO rather than null, so callers see a null Name and zero coefficients.
        /// </summary>
        public static QualityEffectVO GetData(int Id)
        {
            QualityEffectVO qualityEffectVO = new QualityEffectVO();
            var dict = ConfigVO<QualityEffectVO>.Instance.GetData();
            var iter = dict.GetEnumerator();
            while (iter.MoveNext())
            {
                var ve = iter.Current;

                if (Id == ve.Value.ID)
                {
                    qualityEffectVO = ve.Value;
                    break;
                }
            }

            return qualityEffectVO;
        }

		///名称
		public	string	Name;

		///可分化
		public	int	Analyse;

		///属性系数
		public	float	ShuXingXiShu;

		///融练系数
		public	float	RongLianXiShu;

	}
