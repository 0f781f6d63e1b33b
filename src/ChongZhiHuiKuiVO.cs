using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

/// <summary>
/// 充值回馈活动的一档: 充值活动 Activity (QUERY_REPAYACTIVEINFO 的活动: 1 首充, 38 累计充值, 39 充值返利, 40 充值有礼)
/// 充够 ZuanShi 钻石领 AwardGoods ("物品ID,数量,绑定,强化,追加,幸运,卓越|…"); 一个活动的各档按表里的顺序, 即服务器状态里的档
/// </summary>
public class ChongZhiHuiKuiVO : TableVO
{
    public int Activity;
    public int ZuanShi;
    public string AwardGoods = string.Empty;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Activity", ref Activity);
        xml.ParseInt("ZuanShi", ref ZuanShi);
        xml.ParseStr("AwardGoods", ref AwardGoods);
    }

    /// <summary>
    /// 一个充值活动的各档
    /// </summary>
    public static List<ChongZhiHuiKuiVO> GetTiers(int activity)
    {
        List<ChongZhiHuiKuiVO> tiers = new List<ChongZhiHuiKuiVO>();
        ListView<ChongZhiHuiKuiVO> list = ConfigVO<ChongZhiHuiKuiVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Activity == activity)
            {
                tiers.Add(list[i]);
            }
        }
        return tiers;
    }
}
