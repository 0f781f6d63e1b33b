/*
 * Protobuf response carrying one integer result as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgSensitiveSmsRsp
    {
        [ProtoMember(1)]
        public int result;
    }
}
