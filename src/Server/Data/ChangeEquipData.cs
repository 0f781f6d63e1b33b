/*
 * A role ID with the equipped item as a nested GoodsData message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ChangeEquipData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public GoodsData EquipGoodsData;
    }
}
