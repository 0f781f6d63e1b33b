/*
 * Holds equipment extras as a protobuf-net contract: a map from int keys to double values, plus
 * three int values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RoleEquipData
    {
        [ProtoMember(1)]
        public Dictionary<int, double> enchant_props;

        [ProtoMember(2)]
        public int byForge_lv;

        [ProtoMember(3)]
        public int byZhuling_lv;

        [ProtoMember(4)]
        public int nCategory;
    }
}
