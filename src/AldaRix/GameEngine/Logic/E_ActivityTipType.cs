/*
 * Two members with fixed explicit values, E_Promote_Point 24220 and E_RoleChangeEquipPage 24221.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum E_ActivityTipType
    {
        // 红点编号，没有行给出数值；不与 ActivityTipTypes、SystemWizardTypes 等重叠
        E_Promote_Point = 24220,
        E_RoleChangeEquipPage = 24221
    }
}
