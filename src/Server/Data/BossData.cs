/*
 * Two strings, NextTime and KillMonsterName; NextTime is text, not a timestamp.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BossData
    {
        [ProtoMember(1)]
        public string NextTime;

        [ProtoMember(2)]
        public string KillMonsterName;
    }
}
