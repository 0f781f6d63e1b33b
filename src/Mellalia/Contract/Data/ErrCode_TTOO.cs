/*
 * Result codes numbered from 0 in declaration order: eErrCode_Success is 0 and the rest follow one
 * by one.
 */
using System;
using System.Collections.Generic;

namespace Mellalia.Contract.Data
{
    public enum ErrCode_TTOO
    {
        eErrCode_Success,
        eErrCode_Opedeny,
        eErrCode_Parameter,
        eErrCode_Game,
        eErrCode_Monry,
        eErrCode_Data,
        eErrCode_System
    }
}
