using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class RequestBuyError_Code
    {
        public const int error_str = 0;
    }
}
