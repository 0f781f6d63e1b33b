using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RolePropType
    {
        IntPropType_FreePoint
    }
}
