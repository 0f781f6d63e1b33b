/*
 * Kinds of battle broadcast. Members take implicit values in declaration order from 0, so
 * Type_KillCount is 0 and None is 1.
 */
using System;
using System.Collections.Generic;

public enum Battle_BroadCast_Type
{
    Type_KillCount,
    None,
    Type_ContinueKill,
    Type_EndTargetContinueKill,
    Type_BossBeHert,
    Type_GuangMu,
    Type_ZLMonster,
    Type_FirstKill,
    Type_FightTeamArenaKillOther,
    Type_FightTeamArenaKillThis,
    Type_FightTeamArenaCotinueKill,
    Type_FightTeamPKCotinueKill,
    Type_FightTeamPKEndCotinueKill
}
