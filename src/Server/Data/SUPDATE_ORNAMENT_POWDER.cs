/*
 * Carries nRole and a 64-bit ornament powder amount under tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SUPDATE_ORNAMENT_POWDER
    {
        [ProtoMember(1)]
        public int nRole;

        [ProtoMember(2)]
        public long nOrnamentPowder;
    }
}
