using System;
using System.Collections.Generic;

public enum EquipType
{
    // 装备的物品类型为 0..32 (GEquipTips.SetText 的 itemCat < 33，GEquipTips.Menus 的 Categoriy <= 32)
    EquipeTypeMax = 33
}
