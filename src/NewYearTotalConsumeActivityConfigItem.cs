/*
 * Loads one reward tier from an XML row: CopyFrom lets the base TableVO read its part first, then
 * fills the activity id, the diamond-spend threshold and the raw goods string.
 */
using Mellalia.Xml;

/// <summary>
/// 新春累计消费的一档奖励：表 Config/NewYearTotalConsume.xml 的一行
/// （ID、活动ID ActivityID、需要消费的钻石 MinZuanShi、奖励物品 Goods "物品,数量,绑定,强化,追加,幸运,卓越|…"）
/// </summary>
public class NewYearTotalConsumeActivityConfigItem : TableVO
{
    public int ActivityID;
    public int MinZuanShi;
    public string Goods;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("ActivityID", ref ActivityID);
        xml.ParseInt("MinZuanShi", ref MinZuanShi);
        xml.ParseStr("Goods", ref Goods);
    }
}
