/*
 * A report type code and its message text, sent together as a two-field protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class AntiAddictionData
    {
        [ProtoMember(1)]
        public int report_type;

        [ProtoMember(2)]
        public string msg;
    }
}
