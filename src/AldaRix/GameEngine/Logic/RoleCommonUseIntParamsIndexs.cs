using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 角色通用参数 (RoleCommonUseIntPamams) 的键。行里直接写出的下标：0 成就，3 悟性，4 真气，
    /// 7 经脉等级，8 武学等级，11 军功，18 声望，26 罗兰时装，33 神器等级，35 神器是否装备，
    /// 44 战盟日常次数，48/49 传导次数，52 神盾等级，59 觉醒重置次数；其余键没有行给出数值，不与这些重叠
    /// </summary>
    public enum RoleCommonUseIntParamsIndexs
    {
        // GScene.ReloadShenQiSprite 把神器等级写在 33
        ShenQiDengJI = 33,
        GHAStageType = 1,
        GHASkinIndex = 2,
        OtherFlags = 14,
        Orange1 = 15,
        Experience = 5,
        Orange4 = 6,
        // 军功 (MoneyTypes.JunGongZhi)：GameStoreBaseUILogic 读 11
        PkPoint = 11,
        SkillPoint = 17,
        FashionWingsID = 9,
        HunQiSuit = 10,
        BabelTowerAward = 19,
        TodayYunShi = 12,
        HunQiStar = 13,
        // 成就 (MoneyTypes.ChengJiu)：GameStoreBaseUILogic / GGoodTips.Price 读 0
        ChengJiu = 0,
        // 声望 (MoneyTypes.ShengWang)：GameStoreBaseUILogic / GGoodTips.Price 读 18
        ShengWang = 18,
        ShengWangLevel = 16
    }
}
