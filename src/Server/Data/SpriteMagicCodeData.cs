/*
 * Protobuf message with roleID, mapCode, magicCode, a target point targetPosX/targetPosY, and
 * attackRoleID, all ints on tags 1 to 6.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteMagicCodeData
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public int mapCode;

        [ProtoMember(3)]
        public int magicCode;

        [ProtoMember(4)]
        public int targetPosX;

        [ProtoMember(5)]
        public int targetPosY;

        [ProtoMember(6)]
        public int attackRoleID;
    }
}
