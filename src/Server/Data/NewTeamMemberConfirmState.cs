/*
 * Protobuf state of one team confirmation round: long start and end times, plus two int-to-int
 * dictionaries for roles that denied and roles that confirmed.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class NewTeamMemberConfirmState
    {
        [ProtoMember(1)]
        public long ConfirmEndTime;

        [ProtoMember(2)]
        public long ConfirmStartTime;

        [ProtoMember(3)]
        public Dictionary<int, int> DeniedRoles;

        [ProtoMember(4)]
        public Dictionary<int, int> ConfirmRoles;
    }
}
