using Mellalia.Xml;

/// <summary>
/// 合服累计充值的一档（按 ID 查）：充满 MinZuanShi 钻石可领 Goods
/// </summary>
public class MergeAccumulatedChargeVO : TableVO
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
