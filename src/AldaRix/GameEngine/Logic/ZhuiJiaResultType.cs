/*
 * Result codes numbered from 0 in declared order: ERZ_SUCCESS is 0, ERZ_FAILURE 1, and the last,
 * ERZ_FAILURE_JIANGJI, is 8.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ZhuiJiaResultType
    {
        ERZ_SUCCESS,
        ERZ_FAILURE,
        ERZ_ROLE_NOT_EXIST,
        ERZ_COMIT_FAILURE_VALUE_NOT_ENOUGH,
        ERZ_COMIT_FAILURE_ALREADY_FULL_COUNT,
        ERZ_COMIT_FAILURE_NOT_SATISFY_SUPERCOUNT,
        ERZ_COMIT_FAILURE_TOOLS_NOGOODS,
        ERZ_COMIT_FAILURE_JINBINOT_ENOUGH,
        ERZ_FAILURE_JIANGJI
    }
}
