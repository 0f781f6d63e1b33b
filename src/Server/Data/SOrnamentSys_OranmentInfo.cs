/*
 * Describes one ornament with four int values (nDBID, goods id, level and grade) under tags 1–4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SOrnamentSys_OranmentInfo
    {
        [ProtoMember(1)]
        public int nDBID;

        [ProtoMember(2)]
        public int nGoodsID;

        [ProtoMember(3)]
        public int nLevel;

        [ProtoMember(4)]
        public int nGrade;
    }
}
