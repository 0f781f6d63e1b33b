/*
 * Protobuf reply carrying a single integer error code, err, as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RespondKFSecretStoreBuy
    {
        [ProtoMember(1)]
        public int err;
    }
}
