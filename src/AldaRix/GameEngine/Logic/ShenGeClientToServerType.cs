/*
 * Request codes sent to the server: 0 for JueXing and 1 for level up.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class ShenGeClientToServerType
    {
        public const int JueXing = 0;
        public const int LevelUp = 1;
    }
}
