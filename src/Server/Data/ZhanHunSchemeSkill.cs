/*
 * Protobuf message pairing a SchemeID with its int array of SkillIDs.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ZhanHunSchemeSkill
    {
        [ProtoMember(1)]
        public int SchemeID;

        [ProtoMember(2)]
        public int[] SkillIDs;
    }
}
