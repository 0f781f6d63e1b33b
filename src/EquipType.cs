using System;
using System.Collections.Generic;

public enum EquipType
{
    // 装备的物品类型为 0..32 (GEquipTips.3 的 itemCat < 33，GEquipTips.6 的 Categoriy <= 32)
    EquipeTypeMax = 33
}
