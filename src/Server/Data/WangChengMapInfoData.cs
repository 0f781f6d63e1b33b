/*
 * Protobuf message carrying one int, FightingState, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class WangChengMapInfoData
    {
        [ProtoMember(1)]
        public int FightingState;
    }
}
