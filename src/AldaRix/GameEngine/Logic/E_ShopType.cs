/*
 * One member, YiCi, with the implicit value 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum E_ShopType
    {
        YiCi
    }
}
