/*
 * Holds one integer constant, DoDailyTask_BOSS, whose value is zero.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class ActivityTipIndex
    {
        public const int DoDailyTask_BOSS = 0;
    }
}
