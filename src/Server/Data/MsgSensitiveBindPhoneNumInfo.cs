/*
 * Protobuf message carrying one phone-number string as field one; a null string is left off the
 * wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgSensitiveBindPhoneNumInfo
    {
        [ProtoMember(1)]
        public string mobile_phone_number_;
    }
}
