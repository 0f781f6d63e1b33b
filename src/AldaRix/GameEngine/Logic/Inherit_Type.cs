using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum Inherit_Type
    {
        None,
        Gem
    }
}
