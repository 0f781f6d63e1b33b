/*
 * One buff's ID, level, float EndRealTime, int RemainTime and ItemID, nested inside
 * BuffDataUpdate.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BuffData
    {
        [ProtoMember(1)]
        public int BuffID;

        [ProtoMember(2)]
        public int BuffLevel;

        [ProtoMember(3)]
        public float EndRealTime;

        [ProtoMember(4)]
        public int RemainTime;

        [ProtoMember(5)]
        public int ItemID;
    }
}
