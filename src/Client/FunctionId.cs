/*
 * Enum with three members, numbered 0 to 2 in order.
 */
using System;
using System.Collections.Generic;

namespace Client
{
    public enum FunctionId
    {
        JINBI_SAODANG,
        FU_LI_YUE_KA,
        JINGYAN_SAODANG
    }
}
