/*
 * Protobuf envelope pairing an integer ConfigType with a byte array payload that this type does
 * not interpret.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class NotifyConfigInfo
    {
        [ProtoMember(1)]
        public int ConfigType;

        [ProtoMember(2)]
        public byte[] Data;
    }
}
