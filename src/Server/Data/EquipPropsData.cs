/*
 * Protobuf-net set of equipment stats: base attribute doubles with their TEMP and LimitTime
 * counterparts, a CombatForce int, and an id-keyed DicProperty map. GetProperty reads that map and
 * falls back to 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EquipPropsData
    {
        [ProtoMember(1)]
        public double PointsByLevelUp;

        [ProtoMember(2)]
        public double Strength;

        [ProtoMember(3)]
        public double Intelligence;

        [ProtoMember(4)]
        public double Dexterity;

        [ProtoMember(5)]
        public double Constitution;

        [ProtoMember(6)]
        public double TEMPStrength;

        /// <summary>
        /// The misspelt TEMPIntelligsence is only the C# name; tag 7 is what goes on the wire.
        /// </summary>
        [ProtoMember(7)]
        public double TEMPIntelligsence;

        [ProtoMember(8)]
        public double TEMPDexterity;

        [ProtoMember(9)]
        public double TEMPConstitution;

        [ProtoMember(10)]
        public double StrengthLimitTime;

        [ProtoMember(11)]
        public double IntelligenceLimitTime;

        [ProtoMember(12)]
        public double DexterityLimitTime;

        [ProtoMember(13)]
        public double ConstitutionLimitTime;

        [ProtoMember(14)]
        public int CombatForce;

        [ProtoMember(15)]
        public Dictionary<int, double> DicProperty;

        /// <summary>
        /// Returns 0 when DicProperty is null or lacks the id, because TryGetValue writes
        /// default(double) on a miss. For example, an absent id 5 gives 0 rather than throwing.
        /// </summary>
        public double GetProperty(int id)
        {
            double value = 0;
            if (null != DicProperty)
            {
                DicProperty.TryGetValue(id, out value);
            }

            return value;
        }
    }
}
