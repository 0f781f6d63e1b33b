using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum LevelTypes
    {
        // Global.GetCurrentRoleProp's level 1: the four attributes the level-up points go into
        TianFuProp = 1
    }
}
