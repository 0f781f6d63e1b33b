/*
 * JueXing state codes: 0 cancels it and 1 starts it.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class ShenGeJueXingState
    {
        public const int Cancel_JueXing = 0;
        public const int Start_JueXing = 1;
    }
}
