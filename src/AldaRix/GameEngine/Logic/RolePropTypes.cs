using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class RolePropTypes
    {
        public const int Prop_Type_Base = 0;
        public const int Prop_Type_BaseAddition = 1;
    }
}
