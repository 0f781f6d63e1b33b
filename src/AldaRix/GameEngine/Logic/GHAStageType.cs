/*
 * Three stage states; None is the zero default.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GHAStageType
    {
        None,
        KeepActive,
        Active
    }
}
