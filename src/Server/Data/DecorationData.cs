/*
 * Protobuf-net record of one decoration: MapCode, AutoID, DecoID and the PosX and PosY
 * coordinates, all ints.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 服务器放在地图上的装饰
    /// </summary>
    [ProtoContract]
    public class DecorationData
    {
        [ProtoMember(1)]
        public int MapCode;

        [ProtoMember(2)]
        public int AutoID;

        [ProtoMember(3)]
        public int DecoID;

        [ProtoMember(4)]
        public int PosX;

        [ProtoMember(5)]
        public int PosY;
    }
}
