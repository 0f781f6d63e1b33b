using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ItemCostType
    {
        eICT_COIN,
        eICT_BANDCOIN,
        eICT_DpMoney,
        eICT_UseGold,
        eICT_DepotCoin,
        eICT_GuildContri,
        eICT_BangGong,
        eICT_JiFen,
        eICT_ZhanGong,
        eICT_ZhanHun,
        eICT_SpriteMoney,
        eICT_ForceMoney,
        eICT_Eligma,
        eICT_Luck,
        eICT_ThearchyKey,
        eICT_ThearchyElite
    }
}
