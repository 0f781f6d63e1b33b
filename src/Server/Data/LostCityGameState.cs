/*
 * Protobuf state of the LostCity activity and its map copy: floor number, current states,
 * next-state intervals as longs, and monster and boss counts.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LostCityGameState
    {
        [ProtoMember(1)]
        public int MapCopyFloorNum;

        [ProtoMember(2)]
        public int ActivityCurState;

        [ProtoMember(3)]
        public int MapCopyCurState;

        [ProtoMember(4)]
        public long MapCopyNextStateTimeInterval;

        [ProtoMember(5)]
        public long ActivityNextStateTimeInterval;

        [ProtoMember(6)]
        public int MapCopyMonsterNum;

        [ProtoMember(7)]
        public int MapCopyBossNum;

        /// <summary>
        /// _MapCopyFloorNum has its own tag 8, separate from MapCopyFloorNum at tag 1, so setting
        /// one does not set the other.
        /// </summary>
        [ProtoMember(8)]
        public int _MapCopyFloorNum;
    }
}
