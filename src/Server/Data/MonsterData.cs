/*
 * Protobuf snapshot of one monster under tags 1 to 24: identity, level, position and facing, life
 * and magic, ZhongDu timing, camp and ownership, attacker, type, buffs, name and AI control.
 * CopyFrom overwrites this instance with another instance's values by reflecting over the public
 * fields, so new public fields are copied without touching it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MonsterData
    {
        [ProtoMember(1)]
        public int ExtensionID;

        [ProtoMember(2)]
        public int RoleID;

        [ProtoMember(3)]
        public int Level;

        [ProtoMember(4)]
        public int RoleDirection;

        [ProtoMember(5)]
        public int PosX;

        [ProtoMember(6)]
        public int PosY;

        [ProtoMember(7)]
        public int MaxLifeV;

        /// <summary>
        /// LifeV and MagicV are doubles, while MaxLifeV and MaxMagicV are ints.
        /// </summary>
        [ProtoMember(8)]
        public double LifeV;

        [ProtoMember(9)]
        public int MaxMagicV;

        [ProtoMember(10)]
        public double MagicV;

        [ProtoMember(11)]
        public int ZhongDuStart;

        [ProtoMember(12)]
        public int ZhongDuSeconds;

        [ProtoMember(13)]
        public int Camp;

        [ProtoMember(14)]
        public int TempCamp;

        [ProtoMember(15)]
        public int MasterRoleID;

        [ProtoMember(16)]
        public int Attacker_RoleID;

        [ProtoMember(17)]
        public int BelongTeamId;

        [ProtoMember(18)]
        public int MonsterType;

        [ProtoMember(19)]
        public int BuffStatus;

        [ProtoMember(20)]
        public int BuffEffects;

        [ProtoMember(21)]
        public int MonsterLevel;

        [ProtoMember(22)]
        public string RoleName;

        [ProtoMember(23)]
        public int AiControlType;

        [ProtoMember(24)]
        public int Attacker_Occupation;

        public void CopyFrom(MonsterData other)
        {
            // A null source leaves every field untouched instead of clearing it.
            if (null == other)
            {
                return;
            }

            // GetFields() with no arguments returns only public fields, so a private field or a
            // property would not be copied. Every field here is a value type or a string, so the
            // result shares no mutable state with the source.
            foreach (System.Reflection.FieldInfo fi in typeof(MonsterData).GetFields())
            {
                fi.SetValue(this, fi.GetValue(other));
            }
        }
    }
}
