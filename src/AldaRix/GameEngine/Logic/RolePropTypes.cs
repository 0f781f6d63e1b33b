using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class RolePropTypes
    {
        // Global.GetCurrentRoleProp 的级别：1 天生属性，6 加上限时增加的属性（装备需求按它比，同 GoodsManager.FashionAndGems / GEquipTips.SetText 的第 6 级）
        public const int Prop_Type_Base = 1;
        public const int Prop_Type_BaseAddition = 6;
    }
}
