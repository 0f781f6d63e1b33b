/*
 * Protobuf reply pairing a Res code with one KFLDFightInfo, which reads back as null when it is
 * not sent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KFLDFightInfoRes
    {
        [ProtoMember(1)]
        public int Res;

        [ProtoMember(2)]
        public KFLDFightInfo FightInfo;
    }
}
