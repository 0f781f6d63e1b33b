/*
 * Protobuf reply with a result code, an integer nAwardTakeFlags value and a login-day count,
 * nLoginDays.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ResMergeServerLoginData
    {
        [ProtoMember(1)]
        public int resCode;

        [ProtoMember(2)]
        public int nAwardTakeFlags;

        [ProtoMember(3)]
        public int nLoginDays;
    }
}
