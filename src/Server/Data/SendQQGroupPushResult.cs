/*
 * Protobuf reply holding resCode and type ints and a PlatFormGroup string on tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SendQQGroupPushResult
    {
        [ProtoMember(1)]
        public int resCode;

        [ProtoMember(2)]
        public int type;

        [ProtoMember(3)]
        public string PlatFormGroup;
    }
}
