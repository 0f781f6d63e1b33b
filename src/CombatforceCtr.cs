using Server.Data;

/// <summary>
/// 战斗力计算: 装备的战力 (属性、洗练、附魔都算在内), 铭文的战力
/// </summary>
public static class CombatforceCtr
{
    public static double GetGoodsDataCombatForce(GoodsData gd, bool isSelf)
    {
        return GoodsManager.GetGoodsDataZhanLiByWear(gd, isSelf);
    }

    /// <summary>
    /// 铭文的战力: 它的基本属性的战力
    /// </summary>
    public static double GetMingWenZhanDouLi(GoodsData gd)
    {
        return GoodsManager.GetGoodZhanLi(gd);
    }
}
