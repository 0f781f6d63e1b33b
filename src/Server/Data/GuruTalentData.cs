/*
 * Protobuf-net wrapper for a list of GuruTalent_TalentSkillInfo entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class GuruTalentData
    {
        [ProtoMember(1)]
        public List<GuruTalent_TalentSkillInfo> DetailInfo;
    }
}
