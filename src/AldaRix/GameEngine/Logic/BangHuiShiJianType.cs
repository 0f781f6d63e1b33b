/*
 * Guild event kinds numbered from 0 (BangHui_Create) to 30 (BangHuiZB_GuardADie) purely by
 * declaration order. No member has an explicit value, so each number is its position. Adding or
 * removing a member in the middle renumbers every later member and changes any value already
 * stored or sent. New kinds belong at the end.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum BangHuiShiJianType
    {
        BangHui_Create,
        BangHui_Dismiss,
        BangHui_Join,
        BangHui_JuanXian,
        BangHui_ChangeZhiWu,
        BangHui_LevelUp,
        BangHui_ChengJiuMe,
        BangHui_ChengHaoMe,
        BangHui_Mounts,
        BangHui_Qianghua,
        BangHui_Wing,
        BangHui_Jingling,
        BangHui_JingLing_UpLevel,
        BangHui_GodGift,
        BangHui_BiaoShi,
        BangHui_FReport,
        BangHuiZB_JunXianZhan,
        BangHuiZB_ArenaGet,
        BangHuiZB_ArenaKillOne,
        BangHuiZB_ChangeYunShi,
        BangHuiZB_Enchant,
        BangHuiZB_MassacreBack,
        BangHuiZB_GuanliFee,
        BangHuiZB_EjectMengzhu,
        BangHuiZB_ControlFenhong,
        BangHuiZB_FenShouYunShi,
        BangHuiZB_EventInvade,
        BangHuiZB_EventOut,
        BangHuiZB_EventBeInvaded,
        BangHuiZB_EventBeOut,
        BangHuiZB_GuardADie
    }
}
