using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Logic
{
    [ProtoContract]
    public class JingJiChallengeInfoData
    {
    }
}
