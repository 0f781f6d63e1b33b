using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Share.Protocol
{
    [ProtoContract]
    public class IronBloodResultData
    {
    }
}
