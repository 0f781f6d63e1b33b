/*
 * None is 0, then Ready2Join 1, Ready2Open 2 and Remind 3.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum Enum_Activity_Stage
    {
        None,
        Ready2Join,
        Ready2Open,
        Remind
    }
}
