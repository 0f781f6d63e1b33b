/*
 * A protobuf-net message carrying one integer, m_type, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Logic
{
    [ProtoContract]
    public class BagGridData
    {
        [ProtoMember(1)]
        public int m_type;
    }
}
