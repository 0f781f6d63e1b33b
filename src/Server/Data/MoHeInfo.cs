/*
 * Protobuf triple of the integer fields openid, goodsid and goodsnum.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MoHeInfo
    {
        [ProtoMember(1)]
        public int openid;

        [ProtoMember(2)]
        public int goodsid;

        [ProtoMember(3)]
        public int goodsnum;
    }
}
