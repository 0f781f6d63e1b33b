/*
 * Integer constants for JuBao window kinds; scene is 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class JuBaoWinType
    {
        public const int scene = 0;
    }
}
