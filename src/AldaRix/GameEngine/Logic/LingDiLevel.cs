/*
 * Four levels numbered by declaration order: NULL 0, C 1, A 2, B 3.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum LingDiLevel
    {
        LEVEL_NULL,
        LEVEL_C,
        LEVEL_A,
        LEVEL_B
    }
}
