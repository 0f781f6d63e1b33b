/*
 * None is 0, then EMassDiamond 1, EGold 2 and EDiamond 3.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum EGodHeadUpgradeType
    {
        None,
        EMassDiamond,
        EGold,
        EDiamond
    }
}
