/*
 * Reads one reward row: Identity as an int, and AwardGoods split on '|' into one string per item.
 * GetGoodsData turns one of those strings into display goods.
 */
using AldaRix.Common;
using Mellalia.Xml;
using Server.Data;

/// <summary>
/// 合服罗兰争霸的奖励档：身份（Identity 列）与奖励物品（AwardGoods 列，"物品,数量,绑定,强化,追加,幸运,卓越|…"）
/// </summary>
public class MergeRolandVO : TableVO
{
    public int Identity;
    public string[] goodsStrArr = new string[0];

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Identity", ref Identity);
        string goods = xml.GetAttributeStr("AwardGoods");
        // A missing or empty AwardGoods gives an empty array. "a|b" gives two entries, and empty
        // pieces between bars are kept.
        goodsStrArr = string.IsNullOrEmpty(goods) ? new string[0] : goods.Split('|');
    }

    /// <summary>
    /// 一个物品串对应的展示用物品
    /// </summary>
    public GoodsData GetGoodsData(string goodsStr)
    {
        return GoodsManager.GetDummyGoodsData(goodsStr);
    }

    public static DictionaryView<int, MergeRolandVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<MergeRolandVO>.Instance.GetData().GetEnumerator();
    }
}
