/*
 * Config row type holding a total sign-in count and its award string. CopyFrom lets the base class
 * read its columns first, then reads these two. GetGiftGoodData turns the award string into goods
 * keyed by a counter.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class FuLiMeiRiTotalVO : TableVO
{
    public int totalSignInCount;
    public string AwardGoods;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("AwardGoods", ref AwardGoods);
        xml.ParseInt("totalSignInCount", ref totalSignInCount);
    }

    /// <summary>
    /// 奖励物品（AwardGoods 列，"物品ID,数量,绑定,强化,追加,幸运,卓越|…"），按顺序编号；没有奖励时为 null
    /// </summary>
    public DictionaryView<int, GoodsData> GetGiftGoodData()
    {
        List<GoodsData> list = GoodsManager.GetDummyGoodsDataList(AwardGoods);
        if (list == null)
        {
            return null;
        }

        DictionaryView<int, GoodsData> dict = new DictionaryView<int, GoodsData>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                // Keys are the count of entries kept so far: [A, null, B] gives {0: A, 1: B}.
                dict.Add(dict.Count, list[i]);
            }
        }

        return dict;
    }
}
