/*
 * Describes one pet breakthrough step loaded from XML and parses its Property string into stat
 * ranges on demand. Property holds entries separated by '|', each a name and a value split by ','.
 * The value is a single number or a low-high pair joined by '-', and the min and max getters pick
 * from that parse. GetVOByTuPoLevelAndPinzhi scans all loaded rows for a level and aptitude match.
 */
using System.Collections.Generic;
using Mellalia.Xml;


	public class PetTuPoVO : TableVO
	{
	    public PetTuPoVO()
	    {
            
	    }

		///突破等级
		public	int	TuPoLevel;

		///突破名素
		public	string	NamePrefix;

		///突破后宠物的等级上限
		public	int	MaxLevel;

		///突破所消费物品
		public	string	TuPoGoodsCost;

		///突破所消费金币
		public	int	TuPoJinBiCost;

		///属性
		public	string	Property;

		///灵性资质
		public	int	JingLingZiZhi;

		///资质上涨成长
		public	int	AptitudeUp;

        /// <summary>
        /// Each stat getter works the same way. It returns 0 when Property is exactly "0", the
        /// first or second parsed number when present, and -1 when the stat is absent or has too
        /// few numbers. For example, "Attack,10-20" gives minAttack 10 and maxAttack 20, while
        /// "Attack,10" gives maxAttack -1. The string is re-split on every call.
        /// </summary>
        public int minAttack
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("Attack").Count > 0 ? GetPropertyByName("Attack")[0] : -1; }
        }

        public int maxAttack
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("Attack").Count > 1 ? GetPropertyByName("Attack")[1] : -1; }
        }

        public int minMAttack
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("Mattack").Count > 0 ? GetPropertyByName("Mattack")[0] : -1; }
        }

        public int maxMAttack
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("Mattack").Count > 1 ? GetPropertyByName("Mattack")[1] : -1; }
        }

        public int minDefense
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("Defense").Count > 0 ? GetPropertyByName("Defense")[0] : -1; }
        }

        public int maxDefense
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("Defense").Count > 1 ? GetPropertyByName("Defense")[1] : -1; }
        }

        public int minMDefense
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("Mdefense").Count > 0 ? GetPropertyByName("Mdefense")[0] : -1; }
        }

        public int maxMDefense
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("Mdefense").Count > 1 ? GetPropertyByName("Mdefense")[1] : -1; }
        }

        /// <summary>
        /// Only the first number is used here, so a range given for MaxLifeV yields its lower
        /// bound.
        /// </summary>
        public int maxLife
        {
            get { return Property.Equals("0") ? 0 : GetPropertyByName("MaxLifeV").Count > 0 ? GetPropertyByName("MaxLifeV")[0] : -1; }
        }

        /// <summary>
        /// Returns the numbers of the first entry whose name matches exactly. Later entries with
        /// the same name are ignored, and an unmatched name gives an empty list.
        /// </summary>
        public List<int> GetPropertyByName(string name)
        {
            List<int> list = new List<int>();

            string[] properies = Property.Split('|');
            if (properies.Length > 0)
            {
                for (int i = 0; i < properies.Length; ++i)
                {
                    // A matching entry must carry a comma and a value, since a_p[1] is read
                    // without a length check.
                    string[] a_p = properies[i].Split(',');
                    if (a_p[0].Equals(name))
                    {
                        // Empty parts are skipped rather than stored as zero. For example,
                        // "Attack,-20" splits into "" and "20", so the list is [20]: minAttack
                        // reports 20 and maxAttack reports -1. Non-numeric parts make int.Parse
                        // throw.
                        string[] intStrs = a_p[1].ToString().Split('-');
                        if (!string.IsNullOrEmpty(intStrs[0]))
                        {
                            list.Add(int.Parse(intStrs[0]));
                        }

                        if (intStrs.Length > 1)
                        {
                            if (!string.IsNullOrEmpty(intStrs[1]))
                            {
                                list.Add(int.Parse(intStrs[1]));
                            }
                        }
                        return list;
                    }
                }
            }

            return list;
        }
        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            xml.ParseInt("TuPoLevel", ref TuPoLevel);
            xml.ParseStr("NamePrefix", ref NamePrefix);
            xml.ParseInt("MaxLevel", ref MaxLevel);
            xml.ParseStr("TuPoGoodsCost", ref TuPoGoodsCost);
            xml.ParseInt("TuPoJinBiCost", ref TuPoJinBiCost);
            xml.ParseStr("Property", ref Property);
            xml.ParseInt("JingLingZiZhi", ref JingLingZiZhi);
            xml.ParseInt("AptitudeUp", ref AptitudeUp);

            // NamePrefix is replaced by its localized text after parsing, so the field holds
            // display text rather than the key.
            this.NamePrefix = TMLocalization.Get(this.NamePrefix);
        }

        /// <summary>
        /// Returns the first row, in dictionary enumeration order, whose TuPoLevel equals level and
        /// whose JingLingZiZhi equals quality. Returns null when no row matches.
        /// </summary>
        public static PetTuPoVO GetVOByTuPoLevelAndPinzhi(int level,int quality)
        {
            var Iter=ConfigVO<PetTuPoVO>.Instance.GetData().GetEnumerator();
            while (Iter.MoveNext())
            {
                var v=Iter.Current;
                if (v.Value.TuPoLevel ==  level&&v.Value.JingLingZiZhi == quality)
                {
                    return v.Value;
                }
            }

            return null;
        }

	}
