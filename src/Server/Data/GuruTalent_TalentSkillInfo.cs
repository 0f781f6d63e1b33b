/*
 * Protobuf-net pair of ints: nTalentSkillID and its nPoint value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class GuruTalent_TalentSkillInfo
    {
        [ProtoMember(1)]
        public int nTalentSkillID;

        [ProtoMember(2)]
        public int nPoint;
    }
}
