using System.Collections.Generic;

/// <summary>
/// 附魔的数据: 按附魔(洗炼)等级缓存附魔表(CQ_FuMoVO)里各属性的上限
/// </summary>
public static class DataManager
{
    /// <summary>
    /// 一个附魔等级的属性上限, 顺序为: 最大生命, 攻击伤害加成, 伤害减免, 攻击, 防御, 命中, 闪避, 生命偷取
    /// </summary>
    public class FumoLevelData
    {
        public List<int> FomoMaxValue = new List<int>();
    }

    /// <summary>
    /// 附魔等级 → 属性上限(getFumoDataByLevel 后才有)
    /// </summary>
    public static Dictionary<int, FumoLevelData> FumoData = new Dictionary<int, FumoLevelData>();

    /// <summary>
    /// 取某个附魔等级的属性上限并放进 FumoData; 表里没有这一级时上限列表为空
    /// </summary>
    public static FumoLevelData getFumoDataByLevel(int level)
    {
        FumoLevelData data = null;
        if (FumoData.TryGetValue(level, out data))
        {
            return data;
        }
        data = new FumoLevelData();
        CQ_FuMoVO vo = ConfigVO<CQ_FuMoVO>.Instance.GetData(level);
        if (null != vo)
        {
            data.FomoMaxValue.Add(vo.MaxLifeV);
            data.FomoMaxValue.Add(vo.AddAttackInjure);
            data.FomoMaxValue.Add(vo.DecreaseInjureValue);
            data.FomoMaxValue.Add(vo.AddAttack);
            data.FomoMaxValue.Add(vo.AddDefense);
            data.FomoMaxValue.Add(vo.HitV);
            data.FomoMaxValue.Add(vo.Dodge);
            data.FomoMaxValue.Add(vo.LifeSteal);
        }
        FumoData[level] = data;
        return data;
    }
}
