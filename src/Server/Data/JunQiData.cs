/*
 * Protobuf record of one JunQi: the owning BHID, JunQiLevel and JunQiID, QiName, CurrentLifeV and
 * LifeV, and its map placement.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class JunQiData
    {
        [ProtoMember(1)]
        public int BHID;

        [ProtoMember(2)]
        public int CurrentLifeV;

        [ProtoMember(3)]
        public int JunQiLevel;

        [ProtoMember(4)]
        public int JunQiID;

        [ProtoMember(5)]
        public string QiName;

        [ProtoMember(6)]
        public int LifeV;

        /// <summary>
        /// MapCode, PosX, PosY and Direction together place the object; a receiver gets zero for
        /// any of them left unset.
        /// </summary>
        [ProtoMember(7)]
        public int MapCode;

        [ProtoMember(8)]
        public int PosX;

        [ProtoMember(9)]
        public int PosY;

        [ProtoMember(10)]
        public int Direction;
    }
}
