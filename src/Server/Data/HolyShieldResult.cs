/*
 * Protobuf reply holding an ErrorCode plus ID, Exp and IncreaseExp values; a zero field is not
 * written and reads back as zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HolyShieldResult
    {
        [ProtoMember(1)]
        public int ErrorCode;

        [ProtoMember(2)]
        public int ID;

        [ProtoMember(3)]
        public int Exp;

        [ProtoMember(4)]
        public int IncreaseExp;
    }
}
