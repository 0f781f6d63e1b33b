using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum E_ActivityTipType
    {
        E_Promote_Point,
        E_RoleChangeEquipPage
    }
}
