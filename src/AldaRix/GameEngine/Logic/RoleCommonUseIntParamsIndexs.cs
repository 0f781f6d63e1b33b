using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RoleCommonUseIntParamsIndexs
    {
        ShenQiDengJI,
        GHAStageType,
        GHASkinIndex,
        OtherFlags,
        Orange1,
        Experience,
        Orange4,
        PkPoint,
        SkillPoint,
        FashionWingsID,
        HunQiSuit,
        BabelTowerAward,
        TodayYunShi,
        HunQiStar,
        ChengJiu,
        ShengWang,
        ShengWangLevel
    }
}
