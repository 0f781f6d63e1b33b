/*
 * Returns the time to the next free chance, the free-chance and multiplier flags, a multiplier
 * value, start and end stamps, and an error code.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class STTOO_GetInfo_Ret
    {
        [ProtoMember(1)]
        public long nTimeToNextFreeChance;

        [ProtoMember(2)]
        public bool bHaveFreeOneDigChance;

        /// <summary>
        /// As a double, fMultipValue is sent as a fixed eight-byte field rather than a varint.
        /// </summary>
        [ProtoMember(3)]
        public double fMultipValue;

        [ProtoMember(4)]
        public bool bMultipScore_Enable;

        [ProtoMember(5)]
        public long nMultipScroe_UnixStamp_StartTime;

        [ProtoMember(6)]
        public long nMultipScroe_UnixStamp_EndTime;

        [ProtoMember(7)]
        public int nErrCode;
    }
}
