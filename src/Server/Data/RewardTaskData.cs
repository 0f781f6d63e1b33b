/*
 * Protobuf record of one reward task for a role, holding the add time, the task id, two
 * DoingTaskVal counters, and the integer acceptance and status markers described below.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RewardTaskData
    {
        [ProtoMember(1)]
        public int AddTime;

        [ProtoMember(2)]
        public int RoleId;

        [ProtoMember(3)]
        public int TaskId;

        [ProtoMember(4)]
        public int DoingTaskVal1;

        [ProtoMember(5)]
        public int DoingTaskVal2;

        /// <summary>
        /// 1 已接受
        /// </summary>
        [ProtoMember(6)]
        public int IsAccess;

        /// <summary>
        /// 0 进行中
        /// </summary>
        [ProtoMember(7)]
        public int TaskStatus;
    }
}
