/*
 * Pairs a BH ID with a groupRet string in one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiPlatformPacket
    {
        [ProtoMember(1)]
        public int BHid;

        [ProtoMember(2)]
        public string groupRet;
    }
}
