using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// PK模式, 依主界面左侧攻击模式的次序: 和平, 组队, 战盟, 全体, 善恶, 仇人
    /// </summary>
    public static class GPKModes
    {
        public const int Peace = 0;
        public const int Team = 1;
        public const int Faction = 2;
        public const int All = 3;
        public const int GoodEvil = 4;
        public const int Enemy = 5;
    }
}
