/*
 * Integer states HaveGot 0, None 1 and CanGet 2, so None is not the zero value.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class DailySignItemState
    {
        public const int HaveGot = 0;
        public const int None = 1;
        public const int CanGet = 2;
    }
}
