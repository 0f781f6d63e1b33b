using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Network
{
    [ProtoContract]
    public class CMD_SPR_BANGHUI_RespondDatiData
    {
    }
}
