/*
 * Protobuf record of byMarrytype, nRingID and HunYanStartDay, all plain integers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MarriageData
    {
        [ProtoMember(1)]
        public int byMarrytype;

        [ProtoMember(2)]
        public int nRingID;

        [ProtoMember(3)]
        public int HunYanStartDay;
    }
}
