using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine
{
    [ProtoContract]
    public class GeRenBossData
    {
    }
}
