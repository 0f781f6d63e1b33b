/*
 * Forbiddable functions numbered 0 to 4 by position, ending with PrivateFubenCopy at 4.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ForbidFunEnum
    {
        RiChangFuBen_Jingyan,
        RiChangFuBen_Jueji,
        Everyday_task,
        BasePvP,
        PrivateFubenCopy
    }
}
