/*
 * Activity kinds where the first three take 0 to 2, then Type_AdvancedGift jumps to 4 and
 * Type_DailyCharge follows as 5.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum Activity_Type
    {
        Type_FirstCharacter,
        Type_FirstFlower,
        Type_FirstCharacterRank,
        Type_AdvancedGift = 4,
        Type_DailyCharge
    }
}
