using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 合服登录礼包/罗兰争霸的一行奖励: the row object, its claim button, claimed overlay, red point and
/// goods icons, with the config row it shows.
/// </summary>
public class HeFuHuoDongDengLuAndLuoLanItem
{
    /// <summary>
    /// 罗兰争霸配置 (contest rows)
    /// </summary>
    public MergeRolandVO rolandVO;

    /// <summary>
    /// 登录礼包的天数 (login rows, 1-based)
    /// </summary>
    public int dayIndex;

    public GameObject itemParentObj;
    public GameObject redPointObj;
    public GameObject haveGetRewardObj;
    public TMButton btnGetReward;
    public List<GoodsIcon> goodsIconList = new List<GoodsIcon>();
}
