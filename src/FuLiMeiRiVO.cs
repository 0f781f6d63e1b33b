/*
 * Config row type holding one day's FanBei value and its single award goods string, read after the
 * base columns in CopyFrom.
 */
using Server.Data;
using Mellalia.Xml;

public class FuLiMeiRiVO : TableVO
{
    public int FanBei;
    public string AwardGoods;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("AwardGoods", ref AwardGoods);
        xml.ParseInt("FanBei", ref FanBei);
    }

    /// <summary>
    /// 当天的奖励物品（AwardGoods 列，"物品ID,数量,绑定,强化,追加,幸运,卓越"），没有时为 null
    /// </summary>
    public GoodsData GetGiftGoodData()
    {
        // A null or empty award string returns null without calling GoodsManager.
        if (string.IsNullOrEmpty(AwardGoods))
        {
            return null;
        }

        return GoodsManager.GetDummyGoodsData(AwardGoods);
    }
}
