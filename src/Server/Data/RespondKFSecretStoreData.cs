/*
 * Protobuf reply carrying the list of KFSecretStoreData entries as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RespondKFSecretStoreData
    {
        [ProtoMember(1)]
        public List<KFSecretStoreData> commoditys;
    }
}
