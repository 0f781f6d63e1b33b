/*
 * Admire result codes numbered 0 to 9 in declaration order, so ADMIRE_OK is 8 and
 * Admire_Successful is 9. Inserting a member shifts every later value.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum AdmireErrorCode
    {
        ADMIRE_HERO_TYPE_ERROR,
        ADMIRE_HERO_ROLE_ERROR,
        ADMIRE_MONET_TYPE_ERROR,
        ADMIRE_CONFIG_ERROR,
        ADMIRE_COUNT_OVER,
        ADMIRE_LEVEL_NOT_ENOUGH,
        ADMIRE_MONEY_NOT_ENOUGH,
        ADMIRE_UNKONW_ERROR,
        ADMIRE_OK,
        Admire_Successful
    }
}
