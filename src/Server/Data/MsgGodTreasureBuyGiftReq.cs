/*
 * Protobuf request carrying a single m_count integer, zero when unset.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgGodTreasureBuyGiftReq
    {
        [ProtoMember(1)]
        public int m_count;
    }
}
