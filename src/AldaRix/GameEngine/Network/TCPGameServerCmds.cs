using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Network
{
    public enum TCPGameServerCmds
    {
    }
}
