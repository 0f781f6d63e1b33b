/*
 * Protobuf message with roleID, mapCode, action and extAction, from and to coordinates, moveCost
 * and autoBuildFlag. pathString is declared int, so it carries a number and not text.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteNotifyOtherMoveData
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public int mapCode;

        [ProtoMember(3)]
        public int action;

        [ProtoMember(4)]
        public int toX;

        [ProtoMember(5)]
        public int toY;

        [ProtoMember(6)]
        public int moveCost;

        [ProtoMember(7)]
        public int extAction;

        [ProtoMember(8)]
        public int fromX;

        [ProtoMember(9)]
        public int fromY;

        [ProtoMember(10)]
        public int autoBuildFlag;

        [ProtoMember(11)]
        public int pathString;
    }
}
