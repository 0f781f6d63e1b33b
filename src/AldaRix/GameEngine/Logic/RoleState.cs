using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RoleState
    {
        // OnlineState 为 1 是在线 (FightTeamManagerLogic: isOnline = OnlineState == 1)
        Online = 1
    }
}
