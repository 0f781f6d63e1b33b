/*
 * Protobuf record of one mount: MountID, the use and riding flags, Level and LevelExp, StarExp,
 * FailedNum, EquipDeco and skin data; Clone returns a shallow copy.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MountsDataV2
    {
        [ProtoMember(1)]
        public int MountID;

        [ProtoMember(2)]
        public bool IsUse;

        [ProtoMember(3)]
        public bool IsRiding;

        [ProtoMember(4)]
        public int Level;

        [ProtoMember(5)]
        public int EquipDeco;

        [ProtoMember(6)]
        public int StarExp;

        [ProtoMember(7)]
        public int FailedNum;

        [ProtoMember(8)]
        public List<int> SkinIDs;

        [ProtoMember(9)]
        public List<string> SkinGainTimes;

        [ProtoMember(10)]
        public int UsingSkinID;

        [ProtoMember(11)]
        public int LevelExp;

        public MountsDataV2 Clone()
        {
            // MemberwiseClone copies field by field, so the clone and the original share the same
            // SkinIDs and SkinGainTimes lists, and adding to a list through one shows in the
            // other.
            return (MountsDataV2)MemberwiseClone();
        }
    }
}
