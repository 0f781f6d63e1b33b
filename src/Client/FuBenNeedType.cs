/*
 * Enum with two members, JingBiFuBen and JingYanFuBen.
 */
using System;
using System.Collections.Generic;

namespace Client
{
    public enum FuBenNeedType
    {
        JingBiFuBen,
        JingYanFuBen
    }
}
