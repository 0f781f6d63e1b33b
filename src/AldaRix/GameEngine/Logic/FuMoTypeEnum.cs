using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum FuMoTypeEnum
    {
        PROP,
        SKILL
    }
}
