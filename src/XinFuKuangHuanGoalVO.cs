using Mellalia.Xml;

/// <summary>
/// 新服狂欢的目标（按 ID 查）：Name 目标，NeedNum 要达到的数，Goods 奖励 "物品ID,数量,绑定,强化,追加,幸运,卓越|…"
/// </summary>
public class XinFuKuangHuanGoalVO : TableVO
{
    public string Name = string.Empty;
    public int NeedNum;
    public string Goods = string.Empty;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("NeedNum", ref NeedNum);
        xml.ParseStr("Goods", ref Goods);
    }
}
