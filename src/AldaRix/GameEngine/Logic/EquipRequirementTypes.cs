using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class EquipRequirementTypes
    {
        public const int VIP = 0;
        public const int JinMai = 1;
        public const int MaxAttack = 2;
        public const int MaxDSAttack = 3;
        public const int MaxMAttack = 4;
        public const int UseYuanBao = 5;
        public const int AddIntoBH = 6;
        public const int WuXue = 7;
        public const int ChengJiu = 8;
        public const int ZhanHunLevel = 9;
        public const int RongYuLevel = 10;
        public const int TaskLevel = 11;
    }
}
