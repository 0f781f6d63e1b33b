/*
 * Monster kinds numbered 0 to 13 by declaration order; None is 6 and Invalid is 13, so neither is
 * the zero value.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum MonsterTypes
    {
        CaiJi,
        CaiJiByTime,
        DSPetMonster,
        PetMonster,
        Boss,
        Rarity,
        None,
        BingBoss,
        HuoBoss,
        TieXueBingBoss,
        TieXueHuoBossBoss,
        Task,
        Noraml,
        Invalid
    }
}
