using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RoleTipEnum
    {
        // RoleTip 的 Type 列：0 比例 (GEquipTips.AttributeStrings 按百分比显示)，1 数值
        ROLETIP_VALUE_TYPE_NUM = 1
    }
}
