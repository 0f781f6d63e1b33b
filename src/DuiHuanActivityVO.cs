/*
 * Keeps the current activity's exchange rows in one static list, which AddData replaces from an
 * XML string. GetNeedGoods turns a row's NeedGoods into pairs of item ID and count. IsHappyDayItem
 * uses those pairs to test whether any row needs an item. CanDuiHuan uses them to test whether
 * some row that needs the item is fully covered by the player's goods counts.
 */
using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

/// <summary>
/// 福利“欢乐兑换”活动的一项兑换：用 NeedGoods（"物品ID,数量|物品ID,数量"）换 NewGoods。
/// 兑换表由服务器随活动下发（ClientConfigExchange.config，XML 文本），AddData 读入。
/// </summary>
public class DuiHuanActivityVO : TableVO
{
    public string NeedGoods;
    public string NewGoods;

    /// <summary>
    /// 当前活动的各项兑换
    /// </summary>
    private static ListView<DuiHuanActivityVO> m_Datas = new ListView<DuiHuanActivityVO>();

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("NeedGoods", ref NeedGoods);
        xml.ParseStr("NewGoods", ref NewGoods);
    }

    /// <summary>
    /// 读入服务器下发的兑换表（根元素下每个子元素一项），替换原来的
    /// </summary>
    public static void AddData(string config)
    {
        // The list is cleared before parsing, so a config that fails to parse or has no children
        // leaves it empty.
        m_Datas.Clear();
        XElement xml = XElement.Parse(config);
        if (xml == null)
        {
            return;
        }

        List<XElement> rows = xml.Elements();
        for (int i = 0; i < rows.Count; i++)
        {
            DuiHuanActivityVO vo = new DuiHuanActivityVO();
            vo.CopyFrom(rows[i]);
            m_Datas.Add(vo);
        }
    }

    /// <summary>
    /// 当前活动的各项兑换
    /// </summary>
    public static ListView<DuiHuanActivityVO> GetDataList()
    {
        return m_Datas;
    }

    /// <summary>
    /// 需要的各物品：物品ID → 数量
    /// </summary>
    private Dictionary<int, int> GetNeedGoods()
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();
        if (string.IsNullOrEmpty(NeedGoods))
        {
            return dict;
        }

        string[] items = NeedGoods.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            // Pieces with fewer than two numbers are skipped, and a repeated ID keeps its last
            // count; "5,2|5,3" needs 3 of item 5.
            int[] values = XElementExtend.SplitToInts(items[i], ',');
            if (values.Length >= 2)
            {
                dict[values[0]] = values[1];
            }
        }

        return dict;
    }

    /// <summary>
    /// 这个物品是当前兑换活动要用的材料
    /// </summary>
    public static bool IsHappyDayItem(int goodsID)
    {
        for (int i = 0; i < m_Datas.Count; i++)
        {
            // Every row's string is parsed again on each call, and the first row that lists the
            // item answers true.
            if (m_Datas[i].GetNeedGoods().ContainsKey(goodsID))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 有一项用到这个物品的兑换，身上的材料已经够了
    /// </summary>
    public static bool CanDuiHuan(int goodsID)
    {
        for (int i = 0; i < m_Datas.Count; i++)
        {
            Dictionary<int, int> needGoods = m_Datas[i].GetNeedGoods();
            if (!needGoods.ContainsKey(goodsID))
            {
                continue;
            }

            bool enough = true;
            foreach (KeyValuePair<int, int> need in needGoods)
            {
                // Every needed item, not only goodsID, must be covered. A row that needs 2 of item
                // 5 and 1 of item 7, with 5 and 0 held, fails on item 7 and the search moves to
                // the next row.
                if (GoodsManager.GetTotalGoodsCountByID(need.Key) < need.Value)
                {
                    enough = false;
                    break;
                }
            }

            // One fully covered row is enough; rows that do not use goodsID are ignored even when
            // the player could afford them.
            if (enough)
            {
                return true;
            }
        }

        return false;
    }
}
