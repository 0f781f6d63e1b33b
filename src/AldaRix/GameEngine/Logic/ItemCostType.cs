/*
 * Cost currency kinds: eICT_COIN to eICT_ForceMoney take 0 to 11 in order, eICT_Eligma is set to
 * 13, eICT_Luck follows at 14, and the two Thearchy members are set to 334 and 333.
 */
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
        // GGoodTips的价格类型同值: 13魂晶, 14幸运星, 334天威钥匙, 333天威精华
        eICT_Eligma = 13,
        eICT_Luck,
        eICT_ThearchyKey = 334,
        eICT_ThearchyElite = 333
    }
}
