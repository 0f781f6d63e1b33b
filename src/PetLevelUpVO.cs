/*
 * Config rows of per-level data for each pet goods id, with a lookup of the highest level
 * configured for a goods id.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class PetLevelUpVO : TableVO
{
    public int GoodsID;
    public int Level;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Level", ref Level);
        xml.ParseInt("GoodsID", ref GoodsID);

    }

    /// <summary>
    /// 精灵 goodsID 能升到的最高等级，没有配置时为 0
    /// </summary>
    public static int GetMaxLevel(int goodsID)
    {
        int max = 0;
        ListView<PetLevelUpVO> dataList = ConfigVO<PetLevelUpVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Example: rows for goods 5001 at levels 1, 2 and 60 give 60; row order does not
            // matter.
            if (dataList[i].GoodsID == goodsID && dataList[i].Level > max)
            {
                max = dataList[i].Level;
            }
        }

        return max;
    }
}
