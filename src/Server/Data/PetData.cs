/*
 * Protobuf pair of a PetID and a database id, DbID, both integers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class PetData
    {
        [ProtoMember(1)]
        public int PetID;

        [ProtoMember(2)]
        public int DbID;
    }
}
