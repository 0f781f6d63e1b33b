using Mellalia.Xml;

/// <summary>
/// 奇迹之旅的一项兑换: 用 NeedGoods 换 AwardGoods ("物品ID,数量,绑定,强化,追加,幸运,卓越|…"), 最多换 MaxNum 次
/// </summary>
public class QiJiZhiLvVO : TableVO
{
    public string NeedGoods = string.Empty;
    public string AwardGoods = string.Empty;
    public int MaxNum;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("NeedGoods", ref NeedGoods);
        xml.ParseStr("AwardGoods", ref AwardGoods);
        xml.ParseInt("MaxNum", ref MaxNum);
    }
}
