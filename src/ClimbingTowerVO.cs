/*
 * Holds the sweep settings for one tower type: its dungeon ID range, the sweep count, and sweep
 * costs in gold, goods and diamonds.
 */
using System;

using Mellalia.Xml;
using AldaRix.GameEngine.Logic;

public class ClimbingTowerVO : TableVO
{
    /// <summary>
    /// 配表副本ID_MIN
    /// </summary>
    public int FuBenIDMin;
    
    /// <summary>
    /// 配表副本ID_MAX
    /// </summary>
    public int FuBenIDMax;

    /// <summary>
    /// 扫荡次数
    /// </summary>
    public int SweepTimes;

    /// <summary>
    /// 花费扫荡的金币数
    /// </summary>
    public int SweepCostGold;

    /// <summary>
    /// 花费扫荡道具
    /// </summary>
    public string SweepCostGoods;

    /// <summary>
    /// 花费扫荡钻石
    /// </summary>
    public int SweepCostFenZuan;

    public override void CopyFrom(XElement xml)
    {
        // The Type attribute becomes the table key, so GetDataByType can pass the type straight to
        // GetData.
        xml.ParseInt("Type", ref this.ID);
        xml.ParseInt("FuBenIDMin", ref this.FuBenIDMin);
        xml.ParseInt("FuBenIDMax", ref this.FuBenIDMax);
        xml.ParseInt("SweepTimes", ref this.SweepTimes);
        xml.ParseInt("SweepCostGold", ref this.SweepCostGold);
        // SweepCostGoods is kept as raw text.
        xml.ParseStr("SweepCostGoods", ref this.SweepCostGoods);
        xml.ParseInt("SweepCostFenZuan", ref this.SweepCostFenZuan);
    }

    public static ClimbingTowerVO GetDataByType(int type)
    {
        return ConfigVO<ClimbingTowerVO>.Instance.GetData(type);
    }
}
