using Mellalia.Xml;

/// <summary>
/// 累计登录的一档: 累计登录 ID 天领 AwardGoods ("物品ID,数量,绑定,强化,追加,幸运,卓越|…");
/// 表里第 i 档领过时 HuodongData.LoginGiftState 的位 1 &lt;&lt; i 为1
/// </summary>
public class FuLiTotalLoginVO : TableVO
{
    public string AwardGoods = string.Empty;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("AwardGoods", ref AwardGoods);
    }
}
