/*
 * Protobuf message for one skill entry: DbID, SkillID, SkillLevel, UsedNum and RelateSkillID, all
 * ints on tags 1 to 5.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SkillData
    {
        [ProtoMember(1)]
        public int DbID;

        [ProtoMember(2)]
        public int SkillID;

        [ProtoMember(3)]
        public int SkillLevel;

        [ProtoMember(4)]
        public int UsedNum;

        [ProtoMember(5)]
        public int RelateSkillID;
    }
}
