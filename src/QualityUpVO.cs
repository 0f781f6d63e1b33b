/*
 * Holds the quality upgrade costs for one equipment category. Each row is keyed by Categoriy and
 * carries a localized Title and a list built from its Item children. GetItem finds the cost entry
 * for a suit and a target quality within that list.
 */
using System.Collections.Generic;
using Mellalia.Xml;

	///装备品质上限表
	public class QualityUpVO : TableVO
	{
	    public QualityUpVO()
	    {
            
	    }

        //装备品质上线类型、比如 传家宝，首饰
        public string Title;

        /// <summary>
        /// Filled by CopyFrom in the order the Item elements appear; loading the same instance
        /// again appends the items again.
        /// </summary>
        public List<QualityUpVOItem> list = new List<QualityUpVOItem>();

        public override void CopyFrom(XElement xml)
        {
            // The attribute is spelled Categoriy and is stored in the inherited ID.
            xml.ParseInt("Categoriy", ref ID);
            xml.ParseStr("Title", ref Title);
            Title = TMLocalization.Get(Title);

            List<XElement> listElement = xml.ElementsList("Item");
            for (int i = 0; i < listElement.Count; i++)
            {
                XElement element = listElement[i];
                QualityUpVOItem voItem = new QualityUpVOItem();
                voItem.CopyFrom(element);

                list.Add(voItem);
            }
        }

        /// <summary>
        /// Returns the first item matching both IDs, or null if none does. ShouShiSuitID is
        /// compared with each item's ID field.
        /// </summary>
        public QualityUpVOItem GetItem(int ShouShiSuitID, int QualityID)
        {
            for (int i = 0; i < list.Count; i++)
            {
                QualityUpVOItem voItem = list[i];
                if (voItem.ID == ShouShiSuitID && voItem.QualityID== QualityID)
                {
                    return voItem;
                }
            }

            return null;
        }
	}

    public class QualityUpVOItem : TableVO
    {
        public int QualityID;
        public int NeedGoodsID;
        public int GoodsNum;
        public int Money;
        public int JingYuan;
        public int Succeed;

        public QualityUpVOItem()
        {

        }

        public override void CopyFrom(XElement xml)
        {
            // The ShouShiSuitID attribute goes into the inherited ID, which is the field GetItem
            // matches against.
            xml.ParseInt("ShouShiSuitID", ref base.ID);
            xml.ParseInt( "QualityID", ref QualityID);
            xml.ParseInt("NeedGoodsID", ref NeedGoodsID);
            xml.ParseInt( "GoodsNum", ref GoodsNum);
            xml.ParseInt( "Money", ref Money);
            xml.ParseInt( "JingYuan", ref JingYuan);
            xml.ParseInt("Succeed", ref Succeed);
        }
    }
