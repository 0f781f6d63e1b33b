/*
 * Protobuf message wrapping a list of ZhiGouHuoDongData entries under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ZhiGouHuoDongList
    {
        [ProtoMember(1)]
        public List<ZhiGouHuoDongData> zhiGouList;
    }
}
