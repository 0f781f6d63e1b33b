/*
 * Protobuf condition check: the OperationsKuaFuIsOpen and ConditionRoleCountEnough flags,
 * MyZhiXianTaskFinish, the ConditionRoleCount, the OriginalServerID list, and open and close times
 * as longs.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KuaFuCondition
    {
        [ProtoMember(1)]
        public bool OperationsKuaFuIsOpen;

        [ProtoMember(2)]
        public bool ConditionRoleCountEnough;

        [ProtoMember(3)]
        public int MyZhiXianTaskFinish;

        [ProtoMember(4)]
        public int ConditionRoleCount;

        /// <summary>
        /// OriginalServerID arrives as null, not as an empty list, when no IDs were sent.
        /// </summary>
        [ProtoMember(5)]
        public List<int> OriginalServerID;

        [ProtoMember(6)]
        public long KuaFuOpenTime;

        [ProtoMember(7)]
        public long KuaFuCloseTime;
    }
}
