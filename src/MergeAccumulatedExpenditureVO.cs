using Mellalia.Xml;

/// <summary>
/// 合服累计消费的一档（按 ID 查）：花满 MinZuanShi 钻石可领 Goods
/// </summary>
public class MergeAccumulatedExpenditureVO : TableVO
{
    public int MinZuanShi;
    public string Goods;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("MinZuanShi", ref MinZuanShi);
        xml.ParseStr("Goods", ref Goods);
    }
}
