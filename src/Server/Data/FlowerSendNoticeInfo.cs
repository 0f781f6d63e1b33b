/*
 * Protobuf-net notice of a sent flower: flower id and count, the sender's roleId and roleName, and
 * the receiver's toRoleId and toRoleName.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FlowerSendNoticeInfo
    {
        [ProtoMember(1)]
        public int flowerId;

        [ProtoMember(2)]
        public int flowerNum;

        [ProtoMember(3)]
        public int roleId;

        [ProtoMember(4)]
        public string toRoleName;

        [ProtoMember(5)]
        public int toRoleId;

        [ProtoMember(6)]
        public string roleName;

        /// <summary>
        /// Returns roleName as stored; unlike FlowerLogInfo, this type has no hideName field.
        /// </summary>
        public string GetShowSendFlowerRolename()
        {
            return roleName;
        }
    }
}
