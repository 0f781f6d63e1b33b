/*
 * Exchange error codes 1 to 6, with no zero member.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 神殿兑换的错误号; 0 是成功(GODTREASURE_EXCHANGE_ITEM 的回复里不在这些值上的才算成功), 错误从1起
    /// </summary>
    public enum MsgGodTreasureExchangeItemError
    {
        MSGGODTREASUREEXCHANGEITEMERROR_SYSTEM = 1,
        /// <summary>
        /// Values go on from the explicit 1: MAXNUM is 2, SCORE 3, BAG 4, ENOUGH 5, LACK 6.
        /// </summary>
        MSGGODTREASUREEXCHANGEITEMERROR_MAXNUM,
        MSGGODTREASUREEXCHANGEITEMERROR_SCORE,
        MSGGODTREASUREEXCHANGEITEMERROR_BAG,
        MSGGODTREASUREEXCHANGEITEMERROR_ENOUGH,
        MSGGODTREASUREEXCHANGEITEMERROR_LACK
    }
}
