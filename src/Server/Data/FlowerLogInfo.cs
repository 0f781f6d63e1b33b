/*
 * Protobuf-net row for one flower-giving event: a long timeTick, sender and receiver ids and
 * names, flower id and count, and hideName. Two helpers read these fields for display.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FlowerLogInfo
    {
        [ProtoMember(1)]
        public long timeTick;

        [ProtoMember(2)]
        public int roleId;

        [ProtoMember(3)]
        public int toRoleId;

        [ProtoMember(4)]
        public string roleName;

        [ProtoMember(5)]
        public string toRoleName;

        [ProtoMember(6)]
        public int flowerId;

        [ProtoMember(7)]
        public int flowerNum;

        [ProtoMember(8)]
        public int hideName;

        /// <summary>
        /// True only when hideName is positive; both 0 and negative values give false.
        /// </summary>
        public bool GetSendFlowerIsHideName()
        {
            return hideName > 0;
        }

        /// <summary>
        /// Returns roleName unchanged; it does not consult hideName.
        /// </summary>
        public string GetShowSendFlowerRolename()
        {
            return roleName;
        }
    }
}
