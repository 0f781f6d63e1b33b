/*
 * Protobuf message pairing a result code with a target name, tagged 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Share.Protocol
{
    [ProtoContract]
    public class AddFriendResult
    {
        [ProtoMember(1)]
        public int nResult;

        [ProtoMember(2)]
        public string strTargetName;
    }
}
