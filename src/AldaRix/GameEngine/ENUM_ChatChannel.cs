using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine
{
    public enum ENUM_ChatChannel
    {
    }
}
