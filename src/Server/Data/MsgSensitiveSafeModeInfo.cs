/*
 * Protobuf message pairing a TssSdkSecurityResultType value (field one) with a
 * TssSdkSensitiveBindPhoneType flag (field two).
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgSensitiveSafeModeInfo
    {
        [ProtoMember(1)]
        public TssSdkSecurityResultType security_result_;

        [ProtoMember(2)]
        public TssSdkSensitiveBindPhoneType bind_phone_num_flag_;
    }
}
