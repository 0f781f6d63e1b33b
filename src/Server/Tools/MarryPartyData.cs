using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Tools
{
    [ProtoContract]
    public class MarryPartyData
    {
    }
}
