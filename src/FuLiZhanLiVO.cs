/*
 * Parses one tier's needZhanli and AwardGoods attributes after the base table fields; AwardGoods
 * starts as an empty string.
 */
using Mellalia.Xml;

/// <summary>
/// 战力奖励的一档: 要的战力, 奖励 AwardGoods "物品ID,数量,...|..."
/// </summary>
public class FuLiZhanLiVO : TableVO
{
    public int needZhanli;
    public string AwardGoods = string.Empty;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("needZhanli", ref needZhanli);
        xml.ParseStr("AwardGoods", ref AwardGoods);
    }
}
