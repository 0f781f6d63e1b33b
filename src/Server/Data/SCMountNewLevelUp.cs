/*
 * Returns a result code with a new level and level experience as three int tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCMountNewLevelUp
    {
        [ProtoMember(1)]
        public int Result;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int LevelExp;
    }
}
