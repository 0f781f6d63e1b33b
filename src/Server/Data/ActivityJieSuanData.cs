/*
 * Protobuf message with four int award parameters, one string parameter, a ranking list and the
 * player's own ranking row. The fourth int uses tag 7, so the tag numbers, not the field order,
 * fix the wire layout.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ActivityJieSuanData
    {
        [ProtoMember(1)]
        public int IMyAwardParam1;

        [ProtoMember(2)]
        public int IMyAwardParam2;

        [ProtoMember(3)]
        public int IMyAwardParam3;

        [ProtoMember(4)]
        public string SMyAwardParam1;

        [ProtoMember(5)]
        public List<ActivityJieSuanRoleData> RankList;

        [ProtoMember(6)]
        public ActivityJieSuanRoleData MyRankData;

        [ProtoMember(7)]
        public int IMyAwardParam4;
    }
}
