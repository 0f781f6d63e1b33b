/*
 * Indexes for system wizard hints, with no explicit values, so each member equals its position
 * starting from NEW_GOODS = 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum SystemWizardIndexs
    {
        NEW_GOODS,
        NEW_EQUIP,
        TIPS_NEXT_TUCAO,
        HINT_NO_YUANBAO,
        HINT_HUANGCHENGZHAN_START,
        HINT_DBLEXPANDLINGLI_START,
        HINT_RELOADXML,
        HINT_NOGOODS_TOBUY,
        HINT_NOCHUANSONGJUAN,
        HINT_NOTONGQIAN
    }
}
