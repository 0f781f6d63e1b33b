using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum AuthorityType
    {
        // 会长: BHZhiWu 为 1 (CastleWarUILogic、FightTeamHouseEventLogic 等只许 BHZhiWu == 1 的会长操作)
        Huizhang = 1
    }
}
