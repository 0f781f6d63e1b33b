using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ExPropsIndex
    {
        MaxWPa,
        MaxMA,
        MaxTA,
        MaxWDef,
        MaxMD,
        Hit,
        Avoid,
        MaxLife
    }
}
