/*
 * Protobuf message with a result code, an operation type and a target name, matched on the wire by
 * tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Share.Protocol
{
    [ProtoContract]
    public class FriendTranslateResult
    {
        [ProtoMember(1)]
        public int nResult;

        [ProtoMember(2)]
        public int nOpType;

        [ProtoMember(3)]
        public string strTargetName;
    }
}
