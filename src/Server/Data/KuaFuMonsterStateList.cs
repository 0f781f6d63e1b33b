/*
 * Protobuf list of KuaFuMonsterState; it is null on read when it was sent empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KuaFuMonsterStateList
    {
        [ProtoMember(1)]
        public List<KuaFuMonsterState> data;
    }
}
