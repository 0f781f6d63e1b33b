/*
 * Holds the extra attribute granted at an enhancement level, with a comma-separated EquipType
 * string parsed into a list of integers.
 */
using System.Collections.Generic;
using Mellalia.Xml;


	public class QiangHuaFuJiaVO : TableVO
	{
	    public QiangHuaFuJiaVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            xml.ParseInt("QiangHuaLevel", ref QiangHuaLevel);
            xml.ParseInt("Decorations", ref Decorations);

            string tempStr = null;
            xml.ParseStr("EquipType", ref tempStr);
            // A missing or empty EquipType leaves the list empty. Every part must be an integer
            // string, because Convert.ToInt32 throws on other text; for example, "1,3,5" gives [1,
            // 3, 5].
            if (!string.IsNullOrEmpty(tempStr))
            {
              string[] strArrary = tempStr.Split(',');
                if (strArrary != null && strArrary.Length>0)
                {
                    for (int i = 0; i < strArrary.Length; i++)
                    {
                        EquipType.Add(System.Convert.ToInt32(strArrary[i]));
                    }
                }
            }
        }

		///强化等级
		public	int	QiangHuaLevel;

		///物品附加属性
		public	int	Decorations;

        /// <summary>
        /// Created with the object and appended to by CopyFrom, so calling CopyFrom twice adds the
        /// types twice.
        /// </summary>
        public List<int> EquipType = new List<int>();
	}
