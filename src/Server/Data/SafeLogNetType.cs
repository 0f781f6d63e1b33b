/*
 * Three named int constants, 0 to 2, kept together in one static class.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public static class SafeLogNetType
    {
        public const int SecRoundEndFlow = 0;
        public const int SecRoundEndCount = 1;
        public const int AuctionEndFlow = 2;
    }
}
