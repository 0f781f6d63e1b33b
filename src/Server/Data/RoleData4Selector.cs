/*
 * Packs one role's identifying and display values (name, occupation, sex, ids, combat force, PK
 * point, admired count) together with its goods list, wing, shield, equipment map and surface list
 * into a protobuf-net contract keyed by tags 1–17.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RoleData4Selector
    {
        [ProtoMember(1)]
        public string RoleName;

        [ProtoMember(2)]
        public int Occupation;

        [ProtoMember(3)]
        public int RoleSex;

        [ProtoMember(4)]
        public List<GoodsData> GoodsDataList;

        [ProtoMember(5)]
        public WingData MyWingData;

        [ProtoMember(6)]
        public int RoleID;

        [ProtoMember(7)]
        public ShieldData MyShieldData;

        [ProtoMember(8)]
        public Dictionary<int, RoleEquipData> RoleEquipDataDic;

        [ProtoMember(9)]
        public int HunQiSuit;

        [ProtoMember(10)]
        public List<SurfaceData> surfaceList;

        [ProtoMember(11)]
        public int CombatForce;

        [ProtoMember(12)]
        public int ZoneID;

        /// <summary>
        /// Nullable, so a null is not written at all while a set zero is, which lets the receiver
        /// tell "absent" from 0.
        /// </summary>
        [ProtoMember(13)]
        public int? mohunData;

        [ProtoMember(14)]
        public int PKPoint;

        /// <summary>
        /// This string member is separate from the MyShieldData object at tag 7; each travels under
        /// its own tag.
        /// </summary>
        [ProtoMember(15)]
        public string ShieldData;

        [ProtoMember(16)]
        public int AdmiredCount;

        [ProtoMember(17)]
        public int FashionWingsID;
    }
}
