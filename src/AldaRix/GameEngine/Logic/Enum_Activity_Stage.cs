using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum Enum_Activity_Stage
    {
    }
}
