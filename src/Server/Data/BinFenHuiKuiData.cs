/*
 * Three ints (RolePoint, AwardTaked and Point) in one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BinFenHuiKuiData
    {
        [ProtoMember(1)]
        public int RolePoint;

        [ProtoMember(2)]
        public int AwardTaked;

        [ProtoMember(3)]
        public int Point;
    }
}
