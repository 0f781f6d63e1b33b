using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Holds one integer constant, CancelAutoFightORFindRoad, equal to zero.
    /// </summary>
    public static class CGTriggleType
    {
        public const int CancelAutoFightORFindRoad = 0;
    }
}
