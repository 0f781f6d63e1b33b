/*
 * Protobuf contract that groups a source map code with a list of FazhenTelegateProtoData gate
 * entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FazhenMapProtoData
    {
        [ProtoMember(1)]
        public int SrcMapCode;

        [ProtoMember(2)]
        public List<FazhenTelegateProtoData> listTelegate;
    }
}
