/*
 * Parses inscription rows that link a goods ID to its MWType and JinJieID, and finds the row for a
 * goods ID.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class EpigraphVO : TableVO
{
    public int MWType;
    public int GoodsID;
    public int JinJieID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("JinJieID", ref JinJieID);
        xml.ParseInt("GoodsID", ref GoodsID);
        xml.ParseInt("MWType", ref MWType);
    }

    /// <summary>
    /// 物品 goodsID 对应的铭文，没有时为 null
    /// </summary>
    public static EpigraphVO GetEpigraphVOWithGoodsID(int goodsID)
    {
        // A linear scan returns the first row in table order with this GoodsID.
        ListView<EpigraphVO> dataList = ConfigVO<EpigraphVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].GoodsID == goodsID)
            {
                return dataList[i];
            }
        }

        return null;
    }
}
