using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class GameInfoTypeIndexes
    {
        public const int Error = 0;
        public const int Hot = 1;
        public const int Normal = 2;
    }
}
