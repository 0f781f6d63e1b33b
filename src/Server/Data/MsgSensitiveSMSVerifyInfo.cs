/*
 * Protobuf message carrying one string, sms_serial_, as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgSensitiveSMSVerifyInfo
    {
        [ProtoMember(1)]
        public string sms_serial_;
    }
}
