using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public class ArenaBattleRankData2
    {
        public string RoleName;

        public int Rank;

        public int Damage;

        public int Occupation;
    }
}
