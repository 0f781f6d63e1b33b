/*
 * Protobuf snapshot of login and online award progress: step counters, gift states, LoginNum,
 * CurMTime, and goods IDs carried as one string.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HuodongData
    {
        [ProtoMember(1)]
        public int SeriesLoginGetAwardStep;

        [ProtoMember(2)]
        public int EveryDayOnLineAwardStep;

        /// <summary>
        /// The goods IDs travel as a single string, so sender and reader must agree on its format.
        /// </summary>
        [ProtoMember(3)]
        public string EveryDayOnLineAwardGoodsID;

        [ProtoMember(4)]
        public int LoginGiftState;

        [ProtoMember(5)]
        public int LoginNum;

        [ProtoMember(6)]
        public int OnlineGiftState;

        [ProtoMember(7)]
        public int CurMTime;
    }
}
