/*
 * KaoHuo result codes numbered by position from 0. Success is not first but 12, and
 * AlreadyInOtherKaoHuo is 13, so a success check must compare with Success rather than zero.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum KaoHuoErrorCodes
    {
        errCode_MeiYouJiaRuZhanMengWu,
        Faction_NotHave,
        KaoHuo_BangHuiNotFind,
        KaoHuo_BangHuiHasEnd,
        KaoHuo_Operate_Level,
        KaoHuo_Role_NotAtKaoHuoSence,
        KaoHuo_Drink_No_Easier,
        KaoHuo_Drink_Enough,
        KaoHuo_Drink_MaxTimes,
        KaoHuo_Drink_Yuanbao_Not_Enough,
        KaoHuo_LuiShi_Zuanshi,
        KaoHuo_J_Result,
        Success,
        AlreadyInOtherKaoHuo
    }
}
