/*
 * Protobuf record tying a buffer id and value to a role id, with integer BufferSecs and StartTime
 * timing fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class OtherBufferData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int BufferSecs;

        [ProtoMember(3)]
        public int BufferID;

        [ProtoMember(4)]
        public int BufferVal;

        [ProtoMember(5)]
        public int StartTime;
    }
}
