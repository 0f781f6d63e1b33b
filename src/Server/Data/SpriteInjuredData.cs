/*
 * Protobuf message with attacker and injured role IDs, burst and injure values, injuredRoleLife,
 * attackerLevel, a grid cell hitToGridX/hitToGridY, and a stopCaiJi int. The fields sit on tags 1
 * to 9.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteInjuredData
    {
        [ProtoMember(1)]
        public int attackerRoleID;

        [ProtoMember(2)]
        public int injuredRoleID;

        [ProtoMember(3)]
        public int burst;

        [ProtoMember(4)]
        public int injure;

        [ProtoMember(5)]
        public int injuredRoleLife;

        [ProtoMember(6)]
        public int attackerLevel;

        [ProtoMember(7)]
        public int hitToGridX;

        [ProtoMember(8)]
        public int hitToGridY;

        [ProtoMember(9)]
        public int stopCaiJi;
    }
}
