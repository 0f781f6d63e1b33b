using Mellalia.Xml;

/// <summary>
/// 投资礼包的一档: 投资后角色到了 Level 级领 AwardGoods ("物品ID,数量,绑定,强化,追加,幸运,卓越|…"); 领过的记在位 ID
/// </summary>
public class FuLiTouZiVO : TableVO
{
    public int Level;
    public string AwardGoods = string.Empty;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Level", ref Level);
        xml.ParseStr("AwardGoods", ref AwardGoods);
    }
}
