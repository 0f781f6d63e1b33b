/*
 * Declares two enum members with fixed, consecutive explicit values, so reordering them does not
 * change their numbers.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ActivityTipItemType
    {
        // 红点编号，没有行给出数值；不与 ActivityTipTypes、SystemWizardTypes 等重叠
        TeamCaptain = 24210,
        TeamMemberOffline = 24211
    }
}
