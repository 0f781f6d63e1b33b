/*
 * Integer constants: None is 0 and DiaoXiang2 is 1.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class FakeRoleTypes
    {
        public const int None = 0;
        public const int DiaoXiang2 = 1;
    }
}
