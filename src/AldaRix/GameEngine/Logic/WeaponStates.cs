/*
 * Four weapon states valued 0 to 3 in declaration order, with None last at 3.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum WeaponStates
    {
        K,
        D,
        SD,
        None
    }
}
