/*
 * Protobuf-net message holding the caller's own CopyTeamData, a TargetType, and a TeamDataList of
 * CopyTeamData entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CopySearchTeamData
    {
        [ProtoMember(1)]
        public CopyTeamData MyTeamData;

        [ProtoMember(2)]
        public int TargetType;

        [ProtoMember(3)]
        public List<CopyTeamData> TeamDataList;
    }
}
