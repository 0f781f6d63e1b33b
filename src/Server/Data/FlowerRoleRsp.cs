/*
 * Protobuf-net reply: an int resCode and a FlowerRoleMinitInfo, which stays null if it was not
 * sent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FlowerRoleRsp
    {
        [ProtoMember(1)]
        public int resCode;

        [ProtoMember(2)]
        public FlowerRoleMinitInfo roleInfo;
    }
}
