/*
 * Protobuf result holding an integer return code, ret, and an integer count, num.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class OpenMoHeResult
    {
        [ProtoMember(1)]
        public int ret;

        [ProtoMember(2)]
        public int num;
    }
}
