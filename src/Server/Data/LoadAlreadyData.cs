/*
 * Protobuf snapshot of a role's placement and movement: map and current coordinates, direction,
 * Action and ExtAction, the ToX and ToY target, MoveCost, StartMoveTicks, CurrentPathIndex and
 * PathString.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LoadAlreadyData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int MapCode;

        [ProtoMember(3)]
        public int CurrentX;

        [ProtoMember(4)]
        public int CurrentY;

        [ProtoMember(5)]
        public int CurrentDirection;

        [ProtoMember(6)]
        public int Action;

        [ProtoMember(7)]
        public int ToX;

        [ProtoMember(8)]
        public int ToY;

        /// <summary>
        /// MoveCost is a double, the only floating-point field here.
        /// </summary>
        [ProtoMember(9)]
        public double MoveCost;

        [ProtoMember(10)]
        public int ExtAction;

        /// <summary>
        /// StartMoveTicks is a long, unlike the int fields around it.
        /// </summary>
        [ProtoMember(11)]
        public long StartMoveTicks;

        [ProtoMember(12)]
        public int CurrentPathIndex;

        [ProtoMember(13)]
        public int PathString;
    }
}
