/*
 * System help type codes; only ObtainGoods, value 0, is declared.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class SystemHelpType
    {
        public const int ObtainGoods = 0;
    }
}
