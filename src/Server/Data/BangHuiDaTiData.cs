/*
 * Question progress (question ID, current and total counts) with a 64-bit EndTicks, sent as one
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiDaTiData
    {
        [ProtoMember(1)]
        public long EndTicks;

        [ProtoMember(2)]
        public int QuestionID;

        [ProtoMember(3)]
        public int CurQuestion;

        [ProtoMember(4)]
        public int TotalQuestion;
    }
}
