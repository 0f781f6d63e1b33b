/*
 * Holds the gold and LingWen cost of one ornament level row, looked up by using the level number
 * as the row id.
 */
using Mellalia.Xml;

public class ShiPinLevelVO : TableVO
{
    public int CostJinBi;
    public int LingWenCost;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("LingWenCost", ref LingWenCost);
        xml.ParseInt("CostJinBi", ref CostJinBi);

    }

    /// <summary>
    /// ShiPinZhuangPeiUILogic asks for nLevel + 1, so a null result there means there is no further
    /// level.
    /// </summary>
    public static ShiPinLevelVO GetDataByID(int id)
    {
        return ConfigVO<ShiPinLevelVO>.Instance.GetData(id);
    }

    /// <summary>
    /// 表的行数（等级从 1 起连续时即为最高等级）
    /// </summary>
    public static int TotalCount
    {
        get { return ConfigVO<ShiPinLevelVO>.Instance.GetDataList().Count; }
    }
}
