/*
 * Parses one merge-table row from XML. NeedGoods is split on a comma into a material ID and a
 * count, so "1001,5" gives 1001 and 5.
 */
using Mellalia.Xml;

/// <summary>
/// 合成表 Config/HeCheng.xml 的一行: 合成的种类(HeChengLogic.RongHeLogic), 合成出的物品,
/// 需要的材料 "物品ID,数量" 和金币
/// </summary>
public class HeChengVO : TableVO
{
    public int Type;
    public int GoodsID;
    public int NeedGoodsID;
    public int NeedGoodsCount;
    public long Money;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Type", ref Type);
        xml.ParseInt("GoodsID", ref GoodsID);
        string[] need = xml.GetAttributeStr("NeedGoods").Split(',');
        // Any other shape, such as a missing comma or a third part, leaves both at their previous
        // values, which is zero for a fresh row. int.Parse throws on a part that is not a number.
        if (need.Length == 2)
        {
            NeedGoodsID = int.Parse(need[0]);
            NeedGoodsCount = int.Parse(need[1]);
        }
        Money = xml.GetAttributeLong("Money", Money);
    }
}
