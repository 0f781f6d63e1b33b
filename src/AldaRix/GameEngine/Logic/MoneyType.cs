using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum MoneyType
    {
        // MoneyTypes 的数值：绑定金币 8，元宝 40 (ChangeNameUILogic 用它读元宝)
        BindGold = 8,
        EMType_YUANBAO = 40
    }
}
