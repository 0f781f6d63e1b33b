/*
 * Monster categories numbered in declaration order from CaiJi as 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GMonsterTypes
    {
        CaiJi,
        JuQing,
        LongJuQing,
        zhaomushibing,
        BOss,
        Card
    }
}
