/*
 * Protobuf record for one dropped pack, holding where it lies (map code and X/Y), its AutoID, the
 * owning role id, the goods id and count, and an integer DropRandJinBi, as fields one to eight.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 地上掉落的物品包
    /// </summary>
    [ProtoContract]
    public class NewGoodsPackData
    {
        [ProtoMember(1)]
        public int MapCode;

        [ProtoMember(2)]
        public int AutoID;

        [ProtoMember(3)]
        public int OwnerRoleID;

        [ProtoMember(4)]
        public int GoodsID;

        [ProtoMember(5)]
        public int GoodsNum;

        [ProtoMember(6)]
        public int DropRandJinBi;

        [ProtoMember(7)]
        public int PosX;

        [ProtoMember(8)]
        public int PosY;
    }
}
