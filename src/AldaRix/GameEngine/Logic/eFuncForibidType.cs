using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum eFuncForibidType
    {
        Dopa,
        // 宝石：GGoodTips.Menus / GoodsManager.EquipAndCoolDown 的宝石积分按 IsForbidFun(359) 隐藏
        Stone = 359,
        // 神盾：UIEntranceLogic 的神盾入口按 IsForbidFun(7900) 锁上
        HolyShield = 7900
    }
}
