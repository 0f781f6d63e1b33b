/*
 * Protobuf record placing one NPC: the map code and NPC id, then integer X and Y positions and an
 * integer Dir value as fields three to five.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 地图上的一个NPC
    /// </summary>
    [ProtoContract]
    public class NPCRole
    {
        [ProtoMember(1)]
        public int MapCode;

        [ProtoMember(2)]
        public int NpcID;

        [ProtoMember(3)]
        public int PosX;

        [ProtoMember(4)]
        public int PosY;

        [ProtoMember(5)]
        public int Dir;
    }
}
