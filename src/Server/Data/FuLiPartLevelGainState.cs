using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum FuLiPartLevelGainState
    {
        CanNotGain,
        Gained,
        CanGain
    }
}
