/*
 * Protobuf-net reply: resCode, toRoleId, and the int values toClientMeiLi and toClientQinMiDu.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FlowerSendRsp
    {
        [ProtoMember(1)]
        public int resCode;

        [ProtoMember(2)]
        public int toClientMeiLi;

        [ProtoMember(3)]
        public int toClientQinMiDu;

        [ProtoMember(4)]
        public int toRoleId;
    }
}
