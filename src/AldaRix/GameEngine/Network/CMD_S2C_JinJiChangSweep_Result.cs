using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Network
{
    [ProtoContract]
    public class CMD_S2C_JinJiChangSweep_Result
    {
    }
}
