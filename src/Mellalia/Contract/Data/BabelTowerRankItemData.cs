/*
 * Protobuf contract for one Babel Tower ranking row. The tags 1 to 5 fix the wire layout and must
 * stay as they are.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Mellalia.Contract.Data
{
    [ProtoContract]
    public class BabelTowerRankItemData
    {
        [ProtoMember(1)]
        public int BHID;

        [ProtoMember(2)]
        public string BHName;

        [ProtoMember(3)]
        public int PassTime;

        [ProtoMember(4)]
        public int PassLayer;

        [ProtoMember(5)]
        public int ServerID;
    }
}
