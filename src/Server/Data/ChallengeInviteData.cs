/*
 * Carries a roleId and roleName pair under tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ChallengeInviteData
    {
        [ProtoMember(1)]
        public int roleId;

        /// <summary>
        /// 邀请人的名字
        /// </summary>
        [ProtoMember(2)]
        public string roleName;
    }
}
