/*
 * Names the kinds of tip text the game can show.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameFramework.Logic
{
    public enum TipTypes
    {
        OtherPlayerOrNpcInformationText,
        GoodsText,
        ZhuangBeiBagTip,
        YuansuBagTip
    }
}
