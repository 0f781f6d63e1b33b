/*
 * Codes numbered 0 to 8 by position. NOT_JOIN_BANGHUI is 0 and NOT_IN_ACT_TIME is 8.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum DaTiErrorCodes
    {
        NOT_JOIN_BANGHUI,
        NOT_SerVER,
        FUNC_NOT_OPEN,
        MAP_CANT_DATI,
        CANT_FIND_REWARD,
        JOIN_DATI_FAILED,
        COMMIT_ANSWER,
        STATE_ERROR,
        NOT_IN_ACT_TIME
    }
}
