/*
 * Four unlock states valued 0 to 3: UnlockGreen 0, UnlockBrown 1, UnlockSilvery 2, UnlockGlod 3.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum eMagicCellState
    {
        UnlockGreen,
        UnlockBrown,
        UnlockSilvery,
        UnlockGlod
    }
}
