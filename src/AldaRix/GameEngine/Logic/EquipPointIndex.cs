/*
 * Weapon is 0, and EquipPointMax, at 1, equals the count of points declared before it.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum EquipPointIndex
    {
        Weapon,
        EquipPointMax
    }
}
