using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum MoneyTypeEnums
    {
        // 熔炼值：HuoBiTongYong 按 GetRoleOwnNumByMoneyType(13) 读它
        RongLian = 13
    }
}
