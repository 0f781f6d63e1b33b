/*
 * Protobuf message carrying a single TssSdkSensitiveBindPhoneResultType value as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgSensitiveBindPhoneNumResult
    {
        [ProtoMember(1)]
        public TssSdkSensitiveBindPhoneResultType bind_result_;
    }
}
