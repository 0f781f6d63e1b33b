/*
 * Protobuf message for one task: DoingTaskID, two counters (DoingTaskVal1 and DoingTaskVal2),
 * Quality, DbID, DoingTaskFocus, a nested TaskAwardsData, a long AddDateTime and ShareTimes. The
 * two counters sit on tags 2 and 4, not on adjacent tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class TaskData
    {
        [ProtoMember(1)]
        public int DoingTaskID;

        [ProtoMember(2)]
        public int DoingTaskVal1;

        [ProtoMember(3)]
        public int Quality;

        [ProtoMember(4)]
        public int DoingTaskVal2;

        [ProtoMember(5)]
        public int DbID;

        [ProtoMember(6)]
        public int DoingTaskFocus;

        [ProtoMember(7)]
        public TaskAwardsData TaskAwards;

        [ProtoMember(8)]
        public long AddDateTime;

        [ProtoMember(9)]
        public int ShareTimes;
    }
}
