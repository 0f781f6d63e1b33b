/*
 * Holds per-occupation settings keyed by the Occupation attribute. It turns four attribute strings
 * into name-to-float dictionaries and splits a Weight string into four integers.
 */
using System.Collections.Generic;
using Mellalia.Xml;

	public class PointToShuXingVO : TableVO
	{
	    public PointToShuXingVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("Occupation", ref ID);
            xml.ParseStr("Strength", ref Strength);
            xml.ParseStr("Intelligence", ref Intelligence);
            xml.ParseStr("Agile", ref Agile);
            xml.ParseStr("Vigor", ref Vigor);
            xml.ParseStr("Weight", ref Weight);

            // UIHelper.GetSplitDicStr does the parsing, using '|' between entries and ',' within
            // one entry.
            strengthDir = UIHelper.GetSplitDicStr(Strength, '|', ',');
            IntelligencehDir = UIHelper.GetSplitDicStr(Intelligence, '|', ',');
            AgileDir = UIHelper.GetSplitDicStr(Agile, '|', ',');
            VigorDir = UIHelper.GetSplitDicStr(Vigor, '|', ',');

            // Weight must contain exactly four comma-separated integers, read in order into
            // liliang, zhili, minjie and tili. Any other count leaves those fields unchanged, and
            // non-numeric parts make int.Parse throw. For example, "4,3,2,1" sets liliang to 4 and
            // tili to 1.
            if (!string.IsNullOrEmpty(Weight))
            {
                string[] splits = Weight.Split(',');

                if (splits != null && splits.Length==4)
                {
                    liliang = int.Parse(splits[0]);
                    zhili = int.Parse(splits[1]);
                    minjie = int.Parse(splits[2]);
                    tili = int.Parse(splits[3]);
                }
            }
            
        }

        //力量
        public string Strength;

        //智力
        public string Intelligence;

		//敏捷
		public string Agile;

        //体力
        public string Vigor;

        //总权值
        public string Weight;

        public int liliang;
        public int zhili;
        public int minjie;
        public int tili;

        public Dictionary<string, float> strengthDir;

        public Dictionary<string, float> IntelligencehDir;

        public Dictionary<string, float> AgileDir;

        public Dictionary<string, float> VigorDir;

	}
