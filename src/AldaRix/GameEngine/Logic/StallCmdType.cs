/*
 * Stall command codes sent as plain ints: request list 0, start 1, cancel 2, put 3, pop 4, change
 * 5, sold 6, buy 7.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class StallCmdType
    {
        public const int STALLCMD_REQUEST_LIST = 0;
        public const int STALLCMD_START = 1;
        public const int STALLCMD_CANCEL = 2;
        public const int STALLCMD_PUT = 3;
        public const int STALLCMD_POP = 4;
        public const int STALLCMD_CHANGE = 5;
        public const int STALLCMD_SOLD = 6;
        public const int STALLCMD_BUY = 7;
    }
}
