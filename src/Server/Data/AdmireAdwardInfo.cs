/*
 * Pairs a money type and amount with AdwardExp and AwardJinBi values, sent as one protobuf-net
 * message and repeated inside AdmireInfo.listAwardInfo.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class AdmireAdwardInfo
    {
        [ProtoMember(1)]
        public int NeedMoneyType;

        [ProtoMember(2)]
        public int NeedMoneyNum;

        [ProtoMember(3)]
        public int AdwardExp;

        [ProtoMember(4)]
        public int AwardJinBi;
    }
}
