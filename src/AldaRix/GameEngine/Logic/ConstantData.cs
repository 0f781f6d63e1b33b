using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class ConstantData
    {
        public const int FUBEN_LEVEL = 0;
    }
}
