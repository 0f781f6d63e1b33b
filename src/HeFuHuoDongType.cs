/*
 * Lists the merge-activity kinds. A member's numeric value is what goes to the server, for example
 * in the open-time request.
 */
using System;
using System.Collections.Generic;

public enum HeFuHuoDongType
{
    HuoDongLeiXing_HeFuStore,
    LuoLanZhenBa,
    BangPai,
    BOSS,
    SHOP,
    Login,
    TotalLogin,
    TotalCharge,
    TotalCost,
    EHFHD_TotalLogin,
    EHFHD_TotalRecharge,
    EHFHD_TotalCost,
    EHFHD_LoginGift,
    EHFHD_LuoLanZhengBa,
    KUANFU_SHOUHUJINGLING
}
