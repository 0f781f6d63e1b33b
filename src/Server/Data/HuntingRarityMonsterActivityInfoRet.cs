/*
 * Protobuf reply wrapping a RarityMonsterInfo list; an empty list arrives as null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HuntingRarityMonsterActivityInfoRet
    {
        [ProtoMember(1)]
        public List<RarityMonsterInfo> rarityMonsterInfoList;
    }
}
