/*
 * Protobuf-net message: an EquipIndex, a stoneType, and GemData typed as EquipGemTypeData from the
 * imported logic namespace.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using AldaRix.GameEngine.Logic;

namespace Server.Data
{
    [ProtoContract]
    public class EquipGemAdvanceData
    {
        [ProtoMember(1)]
        public int EquipIndex;

        [ProtoMember(2)]
        public int stoneType;

        [ProtoMember(3)]
        public AldaRix.GameEngine.Logic.EquipGemTypeData GemData;
    }
}
