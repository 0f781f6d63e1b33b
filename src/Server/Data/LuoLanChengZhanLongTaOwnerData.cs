/*
 * Protobuf wrapper carrying one OwnerBHName string, null when no name is sent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LuoLanChengZhanLongTaOwnerData
    {
        [ProtoMember(1)]
        public string OwnerBHName;
    }
}
