/*
 * Protobuf wrapper around one MonsterState integer, zero when not set.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KuaFuMonsterState
    {
        [ProtoMember(1)]
        public int MonsterState;
    }
}
