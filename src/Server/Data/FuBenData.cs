/*
 * Protobuf-net record of ints: Level, EnterNum, TimesID, DayID, FinishNum, StarCount and
 * QuickPassTimer. Any field absent on the wire reads back as 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FuBenData
    {
        [ProtoMember(1)]
        public int Level;

        [ProtoMember(2)]
        public int EnterNum;

        [ProtoMember(3)]
        public int TimesID;

        [ProtoMember(4)]
        public int DayID;

        [ProtoMember(5)]
        public int FinishNum;

        [ProtoMember(6)]
        public int StarCount;

        [ProtoMember(7)]
        public int QuickPassTimer;
    }
}
