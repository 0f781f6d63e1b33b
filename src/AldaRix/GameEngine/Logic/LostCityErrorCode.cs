/*
 * Lost City error codes 0 to 7 by declaration order; ERROR_FAIL is 0, so zero here does not mean
 * success.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum LostCityErrorCode
    {
        ERROR_FAIL,
        ERROR_INVALID,
        ERROR_NO_OPEN,
        ERROR_LVL_NOENOUGH,
        ERROR_NO_ACTIVITY,
        ERROR_NO_START,
        ERROR_TEAM_NOT_ENOUGH,
        ERROR_FULL
    }
}
