/*
 * Protobuf fight status for a FuBenId: FightStatus, WaveTime, the treasure refresh and fight-end
 * times as longs, LeftTreasureCount and GetKeyPlayerCount.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LostTowerFightingData
    {
        [ProtoMember(1)]
        public int FightStatus;

        [ProtoMember(2)]
        public int WaveTime;

        [ProtoMember(3)]
        public long RefreshTreasureTime;

        [ProtoMember(4)]
        public long LeftFightEndTime;

        [ProtoMember(5)]
        public int FuBenId;

        [ProtoMember(6)]
        public int LeftTreasureCount;

        [ProtoMember(7)]
        public int GetKeyPlayerCount;
    }
}
