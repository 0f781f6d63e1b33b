using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class ShowGameInfoTypes
    {
        public const int ErrAndBox = 0;
        public const int OnlyErr = 1;
        public const int SysHintAndChatBox = 2;
        public const int OnlyBox = 3;
        public const int OnlySysHint = 4;
        public const int HintAndBox = 5;
        public const int LittleSysHint = 6;
    }
}
