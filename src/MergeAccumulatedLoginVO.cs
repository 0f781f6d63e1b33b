using Mellalia.Xml;

/// <summary>
/// 合服累计登录的一档（按 ID 查）：登录满 LoginDays 天可领 Goods
/// </summary>
public class MergeAccumulatedLoginVO : TableVO
{
    public int LoginDays;
    public string Goods;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("LoginDays", ref LoginDays);
        xml.ParseStr("Goods", ref Goods);
    }
}
