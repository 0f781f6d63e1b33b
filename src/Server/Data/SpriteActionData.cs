/*
 * Protobuf message with roleID, mapCode, direction and action, followed by three coordinate pairs
 * (toX/toY, targetX/targetY and moveToX/moveToY) and yAngle. Every field is an int, so positions
 * and the angle travel as whole numbers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteActionData
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public int mapCode;

        [ProtoMember(3)]
        public int direction;

        [ProtoMember(4)]
        public int action;

        [ProtoMember(5)]
        public int toX;

        [ProtoMember(6)]
        public int toY;

        [ProtoMember(7)]
        public int targetX;

        [ProtoMember(8)]
        public int targetY;

        [ProtoMember(9)]
        public int yAngle;

        [ProtoMember(10)]
        public int moveToX;

        [ProtoMember(11)]
        public int moveToY;
    }
}
