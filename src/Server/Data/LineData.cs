/*
 * Protobuf address pair: a GameServerIP string and a GameServerPort integer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LineData
    {
        [ProtoMember(1)]
        public string GameServerIP;

        [ProtoMember(2)]
        public int GameServerPort;
    }
}
