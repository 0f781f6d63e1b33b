/*
 * Protobuf message carrying a single TssSdkSensitiveSMSResultType value as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgSensitiveSMSResult
    {
        [ProtoMember(1)]
        public TssSdkSensitiveSMSResultType sms_result_;
    }
}
